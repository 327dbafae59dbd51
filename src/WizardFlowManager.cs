/*
 * Drives a wizard made of step panels kept in order, one shown at a time, with _selectedIndex
 * pointing at the shown step. The caller clears, adds steps in order, sets MenuFlowMode and then
 * calls Next: the first Next prepares every step for that mode and shows step 0, and later calls
 * move one step and hide the step left. Going forward copies the file name, a copy of the label
 * data and the import data into the next step; going back returns the file name and print position
 * and empties the step left.
 */
namespace CaltaLor.ZenmeRel.PattoLabel
{
  #region WizardFlowManager

  public class WizardFlowManager
    {
      #region 内部変数

      private System.Collections.ArrayList _wizardFlowCollection = new System.Collections.ArrayList();
      /// <summary>
      /// -1 until the first Next has shown step 0; Clear resets it to -1.
      /// </summary>
      private   int _selectedIndex                               = -1;
        private     MenuFlowModeStyle   _menuFlowMode             = MenuFlowModeStyle.New;
      #endregion
      #region プロパティ

      /// <summary>
      /// フローモードを設定します
      /// </summary>
      public    MenuFlowModeStyle   MenuFlowMode
    {
          set{ _menuFlowMode = value; }
      }

      #endregion

      #region Clear

      /// <summary>
      /// フローの内容をクリアします。
      /// </summary>
      public void Clear()
      {
        _wizardFlowCollection.Clear();
        _selectedIndex = -1;
      }

      #endregion

      #region Add

      /// <summary>
      /// フローの内容を追加します。
      /// </summary>
      public void Add(WizardBase wizard)
      {
        _wizardFlowCollection.Add( wizard );
      }

      #endregion

      #region Back

      /// <summary>
      /// ステップを戻ります。
      /// </summary>
      public bool Back()
      {
        // False on the first step and before any step is shown.
        if( _selectedIndex - 1 < 0 ) return false;

        WizardBase wizardPrev = (WizardBase)_wizardFlowCollection[_selectedIndex - 1];
        WizardBase wizardCurr = (WizardBase)_wizardFlowCollection[_selectedIndex];

        wizardPrev.PattoLabelDataFileName = wizardCurr.PattoLabelDataFileName;
        // Only the print position goes back; other edits made in the later step are dropped with
        // its data below.
        if( wizardPrev.PattoLabelData != null && wizardCurr.PattoLabelData != null )
        {
          wizardPrev.PattoLabelData.PrintPositionLeft = wizardCurr.PattoLabelData.PrintPositionLeft;
          wizardPrev.PattoLabelData.PrintPositionTop  = wizardCurr.PattoLabelData.PrintPositionTop;
        }

        // Emptied so that reaching this step again through Next starts from what the earlier step
        // then holds.
        wizardCurr.PattoLabelDataFileName = string.Empty;
        wizardCurr.PattoLabelData = null;
        wizardCurr.ImportData = null;

        wizardPrev.Show();
        wizardPrev.BringToFront();
        wizardCurr.Hide();
        // Keys go to the shown step: Mono leaves the focus on the hidden one's button.
        wizardPrev.SelectNextControl( null, true, true, true, true );

        _selectedIndex--;

        return true;
      }

      #endregion

      #region Next

      /// <summary>
      /// ステップを進みます。
      /// </summary>
      public bool Next()
      {
        if( _selectedIndex + 1 >= _wizardFlowCollection.Count ) return false;

        if( _selectedIndex >= 0 )
        {
          WizardBase wizardNext = (WizardBase)_wizardFlowCollection[_selectedIndex + 1];
          WizardBase wizardCurr = (WizardBase)_wizardFlowCollection[_selectedIndex];

          wizardNext.FlowMode   = _menuFlowMode;
          wizardNext.PattoLabelDataFileName = wizardCurr.PattoLabelDataFileName;
          // A copy, so later steps can change the data without touching the earlier step's; with
          // no data here the next step keeps its own value, which Back leaves null. ImportData,
          // unlike it, is shared by reference.
          if( wizardCurr.PattoLabelData != null ) wizardNext.PattoLabelData = wizardCurr.PattoLabelData.Copy();
          wizardNext.ImportData = wizardCurr.ImportData;

          wizardNext.Show();
          wizardNext.BringToFront();
          wizardNext.ReLoad();
          wizardCurr.Hide();
          wizardNext.SelectNextControl( null, true, true, true, true );
        }
        else
        {
          WizardBase wizardNext = (WizardBase)_wizardFlowCollection[_selectedIndex + 1];
          // Run only when starting, so MenuFlowMode must be set before the first Next.
          InitializeWizard();

          wizardNext.FlowMode = _menuFlowMode;

          wizardNext.Show();
          wizardNext.BringToFront();
          wizardNext.ReLoad();
        }

        _selectedIndex++;

        return true;
      }

      private void InitializeWizard()
      {
        for(int index = 0 ; index < _wizardFlowCollection.Count ; index++ )
        {
          WizardBase wizard = (WizardBase)_wizardFlowCollection[index];

          if( index <= 0 ) wizard.BackButtonVisible = false;

          // Each mode sets some of the Step…Visible flags false on every step, Open all four of
          // them; a mode not listed here sets none.
          switch( _menuFlowMode )
          {
            case MenuFlowModeStyle.ImportNew: 
              wizard.StepPattoLabelDataSelectVisible = false;
              break;
                case MenuFlowModeStyle.Import:
                   wizard.StepTemplateSelectVisible = false;
              break;
                case MenuFlowModeStyle.New:
                   wizard.StepPattoLabelDataSelectVisible = false;
              wizard.StepDataImportVisible           = false;
              break;
            case MenuFlowModeStyle.Open:
                   wizard.StepTemplateSelectVisible       = false;
              wizard.StepPattoLabelDataSelectVisible = false;
              wizard.StepDataImportVisible           = false;
              wizard.StepLabelLayoutVisible          = false;
              break;
          }
        }
      }

      #endregion
  }
  #endregion
}
