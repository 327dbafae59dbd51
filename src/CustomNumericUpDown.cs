/*
 * A NumericUpDown whose built-in arrow buttons are hidden and covered by two image buttons docked
 * at its right edge; each button's click calls the base UpButton or DownButton, so stepping,
 * Increment and the Minimum/Maximum limits stay those of NumericUpDown.
 */
namespace CaltaLor.ZenmeRel.PattoLabel
{
  #region CustomNumericUpDown
  /// <summary>
  /// カスタム ニューメリックUpを定義します
  /// 
  /// <remarks>
  /// デフォルトのup,downボタンのグラフィックだとVistaで不恰好になるので、
  /// グラフィック付きのボタンを重ねて対応する。
  /// </remarks>
  /// </summary>
  public class CustomNumericUpDown : System.Windows.Forms.NumericUpDown
  {
    private CustomButton btnUp;
    private CustomButton btnDown;

    public CustomNumericUpDown()
    {
      this.InitializeComponent();

      foreach (System.Windows.Forms.Control c in this.Controls)
      {
        // Matched by the text ToString gives, which holds the child's type name; the child is
        // hidden, not removed.
        if (c.ToString().IndexOf("UpDownButtons") >= 0) c.Visible = false;
      }

      btnDown.BringToFront();
      btnUp.BringToFront();
      btnDown.Width = btnDown.Height;
      btnUp.Width = btnUp.Height;
    }

    protected override void Dispose(bool disposing)
    {
      base.Dispose(disposing);
    }

    /// <summary>
    /// デザインサポートのメソッドです。
    /// このメソッドのターゲットはコードエディタで変更できません。
    /// </summary>
    private void InitializeComponent()
    {
      System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CustomNumericUpDown));
      this.btnUp = new CaltaLor.ZenmeRel.PattoLabel.CustomButton();
      this.btnDown = new CaltaLor.ZenmeRel.PattoLabel.CustomButton();
      ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
      this.SuspendLayout();
      // 
      // btnUp
      // 
      this.btnUp.Dock = System.Windows.Forms.DockStyle.Right;
      this.btnUp.Image = ((System.Drawing.Image)(resources.GetObject("btnUp.Image")));
      this.btnUp.Location = new System.Drawing.Point(101, 0);
      this.btnUp.Name = "btnUp";
      this.btnUp.Size = new System.Drawing.Size(15, 15);
      this.btnUp.TabIndex = 2;
      this.btnUp.TabStop = false;
      this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
      // 
      // btnDown
      // 
      this.btnDown.Dock = System.Windows.Forms.DockStyle.Right;
      this.btnDown.Image = ((System.Drawing.Image)(resources.GetObject("btnDown.Image")));
      this.btnDown.Location = new System.Drawing.Point(86, 0);
      this.btnDown.Name = "btnDown";
      this.btnDown.Size = new System.Drawing.Size(15, 15);
      this.btnDown.TabIndex = 3;
      this.btnDown.TabStop = false;
      this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
      // 
      // CustomNumericUpDown
      // 
      this.Controls.Add(this.btnDown);
      this.Controls.Add(this.btnUp);
      ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
      this.ResumeLayout(false);

    }

    private void btnUp_Click(object sender, System.EventArgs e)
    {
      base.UpButton();
    }

    private void btnDown_Click(object sender, System.EventArgs e)
    {
      base.DownButton();
    }
  }
  #endregion
}
