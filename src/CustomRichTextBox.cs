using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.IO;
using System.Drawing.Imaging;

namespace CaltaLor.ZenmeRel.PattoLabel
{
    /// <summary>
    /// RichTextBoxを継承して、カスタマイズしたコントロール
    /// </summary>
    public class CustomRichTextBox : System.Windows.Forms.RichTextBox
    {
        #region [定数宣言]
        /// <summary>再描画可能を表すWindowsメッセージ</summary>
        private const Int32 WM_PAINT = 0xf;
        /// <summary>キーが押されたことを表すWindowsメッセージ</summary>
        private const Int32 WM_KEYDOWN = 0x100;
        /// <summary>ユーザー定義メッセージの基準値</summary>
        private const Int32 WM_USER = 0x400;
        /// <summary>ダブルバイト文字集合の属性を設定するWindowsメッセージ</summary>
        private const Int32 EM_SETLANGOPTIONS = (WM_USER + 120);
        /// <summary>ダブルバイト文字集合の属性を取得するWindowsメッセージ</summary>
        private const Int32 EM_GETLANGOPTIONS = (WM_USER + 121);
        /// <summary>ダブルバイト文字集合の属性を判定するWindowsメッセージ用フラグ</summary>
        private const Int32 IMF_DUALFONT = 0x80;
        /// <summary>テキストを描く領域を決めるメッセージ</summary>
        private const Int32 EM_SETRECT = 0xb3;

        /// <summary>ピクセルが使用</summary>
        private const Int32 MM_TEXT = 1;
        /// <summary>1/10mmが使用</summary>
        private const Int32 MM_LOMETRIC = 2;
        /// <summary>1/100mmが使用</summary>
        private const Int32 MM_HIMETRIC = 3;
        /// <summary>1/100インチが使用</summary>
        private const Int32 MM_LOENGLISH = 4;
        /// <summary>1/1000インチが使用</summary>
        private const Int32 MM_HIENGLISH = 5;
        /// <summary>1/1440インチが使用</summary>
        private const Int32 MM_TWIPS = 6;
        /// <summary>xとy成分を同じに調整</summary>
        private const Int32 MM_ISOTROPIC = 7;
        /// <summary>x成分とy成分を独立に調整</summary>
        private const Int32 MM_ANISOTROPIC = 8;

        private const int HMM_PER_INCH = 2540;
        private const int TWIPS_PER_INCH = 1440;

        private const string PICW = "\\picw";
        private const string PICH = "\\pich";
        /// <summary>
        /// Every inserted picture carries this header. Its group is closed by the final brace
        /// appended in GetRtfImage.
        /// </summary>
        private const string RTF_HEADER = @"{\rtf1\ansi\ansicpg932\deff0\deflang1033\deflangfe1041";
        private const string RTF_IMAGE_POST = "}";

        /// <summary>Mono's RichTextBox names itself in the RTF it writes.</summary>
        private const string MONO_RTF_GENERATOR = @"{\*\generator Mono RichTextBox;}";

        /// <summary>1/100インチをトワips単位に変換する係数</summary>
        private const double anInch = 14.4;
        /// <summary>指定デバイス向けに書式設定するメッセージ</summary>
        private const Int32 EM_FORMATRANGE = (WM_USER + 57);
        #endregion

        #region [ダブルバイト文字を扱うために必要なダミー構造体]
        /// <summary>
        /// Sequential layout keeps the fields in the order the native message expects. Reordering
        /// them breaks the marshalled data.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct CHARRANGE
        {
            public int cpMin;     //First character of range (0 for start of doc)
            public int cpMax;     //Last character of range (-1 for end of doc)
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct FORMATRANGE
        {
            public IntPtr hdc;             //Actual DC to draw on
            public IntPtr hdcTarget;       //Target DC for determining text formatting
            public RECT rc;                //Region of the DC to draw to (in twips)
            public RECT rcPage;            //Region of the whole DC (page size) (in twips)
            public CHARRANGE chrg;        //Range of text to draw (see: CHARRANGE structure)
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }
        #endregion

        #region [Windows Apiの宣言]
        [DllImport("User32.dll")]
        private static extern Int32 SendMessageA(IntPtr hWnd, Int32 wMsg, Int32 wParam, Int32 lParam);
        #endregion

        #region [フィールド]
        /// <summary>表示可能文字部分</summary>
        private Rectangle _usefulRectangle;

        /// <summary>ペイントを抑止するかどうか</summary>
        private bool _suspend;

        /// <summary>段落の配置を読むために選択範囲を動かしている間はtrue</summary>
        private bool _readingAlignment;

        /// <summary>画像挿入時に使うX軸の分解能</summary>
        private float _dpiX;
        /// <summary>画像挿入時に使うY軸の分解能</summary>
        private float _dpiY;
        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CustomRichTextBox()
            : base()
        {
            this.BorderStyle = BorderStyle.None;
            this.ScrollBars = RichTextBoxScrollBars.None;
            this.Font = new Font("ＭＳ Ｐゴシック", 9f);

            // A negative width and height mean no area has been set, and GetRect then falls back
            // to ClientRectangle.
            _usefulRectangle = new Rectangle(0, 0, -1, -1);

            using (Graphics g = CreateGraphics())
            {
                // The DPI is captured once, so pictures are inserted and later measured with the
                // same resolution.
                _dpiX = g.DpiX;
                _dpiY = g.DpiY;
            }
        }

        #region [Override]
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        /// <summary>
        /// ウインドウメッセージを処理する
        /// </summary> 
        protected override void WndProc(ref Message m)
        {
            Int32 msg = m.Msg;

            // 画面表示を変えずにイメージを作成する場合は、
            // 再描画を抑止しないとちらついて見にくい。
            if ((msg == WM_PAINT))
            {
                // Only WM_PAINT is dropped while painting is suspended. All other messages still
                // reach the base control.
                if (this._suspend)
                {
                    return;
                }
            }

            // Ctrl+C, Ctrl+X and Ctrl+V copy, cut and paste as Copy, Cut and Paste do.
            if (msg == WM_KEYDOWN && ModifierKeys == Keys.Control)
            {
                Keys key = (Keys)m.WParam.ToInt32();
                if (key == Keys.C || key == Keys.X || key == Keys.V)
                {
                    Message keyDown = m;
                    ClipboardEdit(delegate { base.WndProc(ref keyDown); }, key == Keys.V);
                    m = keyDown;
                    return;
                }
            }

            base.WndProc(ref m);
        }

        /// <summary>
        /// Moving the selection to read the paragraphs' alignment is no change of the user's.
        /// </summary>
        protected override void OnSelectionChanged(EventArgs e)
        {
            if (!this._readingAlignment)
            {
                base.OnSelectionChanged(e);
            }
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            //1 byte文字に対して1/2文字のスペースが挿入されるのを防ぐ。
            //RichTextBoxのプロパティ設定で同じことが出来ればこの処理は不要。

            Int32 iFlag = SendMessageA(this.Handle, EM_GETLANGOPTIONS, 0, 0);
            // The current options are read first so that only the IMF_DUALFONT bit changes and
            // every other language option is sent back unchanged.
            iFlag = iFlag ^ IMF_DUALFONT;
            SendMessageA(this.Handle, EM_SETLANGOPTIONS, 0, iFlag);

            base.OnHandleCreated(e);
        }
        #endregion

        #region [Mono's RTF writer]
        /// <summary>
        /// The RTF of the text, with Mono's writer mended (MendMonoRtf, AlignParagraphs); setting is
        /// unchanged.
        /// </summary>
        public new string Rtf
        {
            get { return AlignParagraphs(MendMonoRtf(base.Rtf, this.Text), 0); }
            set { base.Rtf = value; }
        }

        /// <summary>
        /// The RTF of the selection, with Mono's writer mended (MendMonoRtf, AlignParagraphs); setting
        /// is unchanged.
        /// </summary>
        public new string SelectedRtf
        {
            get { return AlignParagraphs(MendMonoRtf(base.SelectedRtf, this.SelectedText), this.SelectionStart); }
            set { base.SelectedRtf = value; }
        }

        /// <summary>
        /// Copies the selection (ClipboardEdit).
        /// </summary>
        public new void Copy()
        {
            ClipboardEdit(base.Copy, false);
        }

        /// <summary>
        /// Cuts the selection (ClipboardEdit).
        /// </summary>
        public new void Cut()
        {
            ClipboardEdit(base.Cut, false);
        }

        /// <summary>
        /// Pastes in place of the selection (ClipboardEdit).
        /// </summary>
        public new void Paste()
        {
            ClipboardEdit(base.Paste, true);
        }

        /// <summary>
        /// Runs a copy, cut or paste of the base. Mono's Copy and Cut put the RTF of its own writer
        /// on the clipboard, which its Paste reads back, and its Paste leaves the caret one
        /// character back where the pasted text ends a line; so the clipboard gets the mended RTF
        /// of the selection instead, and the caret goes after the pasted text.
        /// </summary>
        private void ClipboardEdit(MethodInvoker edit, bool paste)
        {
            string rtf = this.SelectedRtf;
            string text = this.SelectedText;
            int start = this.SelectionStart;
            int rest = this.Text.Length - text.Length;
            edit();
            if (rtf.IndexOf(MONO_RTF_GENERATOR, StringComparison.Ordinal) < 0)
                return;

            if (paste)
            {
                this.Select(start + this.Text.Length - rest, 0);
                return;
            }
            DataObject data = new DataObject(DataFormats.Text, text);
            data.SetData(DataFormats.Rtf, rtf);
            Clipboard.SetDataObject(data);
        }

        /// <summary>
        /// The number of characters selected, as Select counts them. Mono counts a line break in
        /// the selection as two.
        /// </summary>
        public new int SelectionLength
        {
            get { return this.SelectedText.Length; }
            set { base.SelectionLength = value; }
        }

        /// <summary>
        /// The selected text. Mono's RichTextBox can throw an IndexOutOfRangeException after it
        /// has put the new text in, when it scrolls to a caret at the end of a line that got
        /// shorter; the text is then in place.
        /// </summary>
        public new string SelectedText
        {
            get { return base.SelectedText; }
            set
            {
                try { base.SelectedText = value; }
                catch (IndexOutOfRangeException) { }
            }
        }

        /// <summary>
        /// The alignment of the selected paragraphs. Mono's RichTextBox throws a
        /// NullReferenceException for a selection on a wrapped line of the first paragraph; that
        /// paragraph then reads as left-aligned and keeps its alignment.
        /// </summary>
        public new HorizontalAlignment SelectionAlignment
        {
            get
            {
                try { return base.SelectionAlignment; }
                catch (NullReferenceException) { return HorizontalAlignment.Left; }
            }
            set
            {
                try { base.SelectionAlignment = value; }
                catch (NullReferenceException) { }
            }
        }

        /// <summary>
        /// Mends RTF that Mono's RichTextBox wrote of text: Mono writes a character beyond ASCII
        /// as \' and its code in hex without padding (名 as \'540D), and its own reader takes two
        /// digits, so each character from U+0100 up is written as \uN? instead (the two-digit
        /// ones read back right); and where Mono ends with one \par more than the text has line
        /// breaks, the last is dropped. RTF that another writer wrote passes unchanged.
        /// </summary>
        private static string MendMonoRtf(string rtf, string text)
        {
            if (rtf.IndexOf(MONO_RTF_GENERATOR, StringComparison.Ordinal) < 0)
                return rtf;

            // The escapes stand in the order of the characters, so each is found after the one before.
            StringBuilder mended = new StringBuilder();
            int from = 0;
            foreach (char c in text)
            {
                string escape = "\\'" + ((int)c).ToString("X");
                int at = c < 0x100 ? -1 : rtf.IndexOf(escape, from, StringComparison.Ordinal);
                if (at < 0)
                    continue;
                mended.Append(rtf, from, at - from).Append("\\u").Append((short)c).Append('?');
                from = at + escape.Length;
            }
            rtf = mended.Append(rtf, from, rtf.Length - from).ToString();

            // Mono undoes and redoes a format between characters that were formatted one by one
            // (\b W\b0 \b o\b0 ...), and its reader drops the format of a one-character run, so
            // of the control words that stand together in the text only those that change the
            // format are kept (\pard starts the paragraph's own anew).
            int body = rtf.IndexOf(MONO_RTF_GENERATOR, StringComparison.Ordinal) + MONO_RTF_GENERATOR.Length;
            Dictionary<string, string> format = new Dictionary<string, string>();
            rtf = rtf.Substring(0, body) + Regex.Replace(rtf.Substring(body), @"(?<=(?:^|[^\\])(?:\\\\)*)(?:\\pard\b|(?:\\(?!(?:par|pard|line|tab)\b|u-?\d)[a-z]+-?\d* ?)+)", m =>
            {
                if (m.Value == "\\pard")
                {
                    format.Clear();
                    return m.Value;
                }
                Dictionary<string, string> words = new Dictionary<string, string>();
                foreach (Match word in Regex.Matches(m.Value, @"\\([a-z]+)-?\d*"))
                    words[word.Groups[1].Value] = word.Value;

                StringBuilder changes = new StringBuilder();
                foreach (KeyValuePair<string, string> word in words)
                {
                    string now;
                    if (!format.TryGetValue(word.Key, out now) || now != word.Value)
                        changes.Append(word.Value);
                    format[word.Key] = word.Value;
                }
                return changes.Length > 0 && m.Value.EndsWith(" ") ? changes.Append(' ').ToString() : changes.ToString();
            });

            // \par control words, not an escaped backslash followed by "par".
            MatchCollection pars = Regex.Matches(rtf, @"(?<!\\)(?:\\\\)*\\par\b");
            if (pars.Count > text.Split('\n').Length - 1)
            {
                Match last = pars[pars.Count - 1];
                rtf = rtf.Remove(last.Index + last.Length - 4, 4);
            }
            return rtf;
        }

        /// <summary>
        /// Mono's RichTextBox writes no paragraph alignment, so each paragraph of RTF that it wrote
        /// of the text from index from gets the alignment the box shows for it: \ql, \qc or \qr
        /// after its \pard or \par, where it differs from the paragraph before (left needs nothing
        /// at the start). The selection is put back as it was.
        /// </summary>
        private string AlignParagraphs(string rtf, int from)
        {
            if (rtf.IndexOf(MONO_RTF_GENERATOR, StringComparison.Ordinal) < 0)
                return rtf;

            string[] words = { "\\ql", "\\qr", "\\qc" };
            string text = this.Text;
            int start = this.SelectionStart;
            int length = this.SelectionLength;
            HorizontalAlignment before = HorizontalAlignment.Left;
            StringBuilder aligned = new StringBuilder();
            int copied = 0;
            this._readingAlignment = true;
            try
            {
                // The first paragraph starts at \pard, each other after the \par of a line break.
                foreach (Match paragraph in Regex.Matches(rtf, @"(?<!\\)(?:\\\\)*\\pard?\b"))
                {
                    this.Select(from, 0);
                    HorizontalAlignment now = this.SelectionAlignment;
                    aligned.Append(rtf, copied, paragraph.Index + paragraph.Length - copied);
                    copied = paragraph.Index + paragraph.Length;
                    if (now != before)
                        aligned.Append(words[(int)now]);
                    before = now;
                    from = text.IndexOf('\n', from) + 1;
                    if (from == 0)
                        break;
                }
            }
            finally
            {
                this.Select(start, length);
                this._readingAlignment = false;
            }
            return aligned.Append(rtf, copied, rtf.Length - copied).ToString();
        }
        #endregion

        #region [コントロール内全体に表示可能文字が表示されるようにRECT(左上右下の座標を保持するのに使われる)を設定する]
        /// <summary>
        /// 表示可能文字部分を設定する
        /// </summary>
        public void SetRect(Rectangle usefulRectangle)
        {
            //表示可能文字部分
            _usefulRectangle = usefulRectangle;

            RECT usefulManagedRectangle = new RECT();
            usefulManagedRectangle.Left = _usefulRectangle.Left;
            usefulManagedRectangle.Top = _usefulRectangle.Top;
            usefulManagedRectangle.Right = _usefulRectangle.Right;
            usefulManagedRectangle.Bottom = _usefulRectangle.Bottom;

            // EM_SETRECT reads the rectangle during SendMessage, so the unmanaged copy can be
            // freed as soon as the call returns.
            IntPtr lpRect = Marshal.AllocCoTaskMem(Marshal.SizeOf(usefulManagedRectangle));
            Marshal.StructureToPtr(usefulManagedRectangle, lpRect, false);

            SendMessage(this.Handle, EM_SETRECT, IntPtr.Zero, lpRect);
            Marshal.FreeCoTaskMem(lpRect);

            //SetRect後にRefreshすることにより直ちに表示に反映させる
            this.Refresh();
        }

        /// <summary>
        /// 表示可能文字部分を設定する
        /// </summary>
        public void SetRect(int left, int top, int width, int height)
        {
            //SetRect呼び出し
            SetRect(new Rectangle(left, top, width, height));
        }

        /// <summary>
        /// 表示可能文字部分を取得する
        /// </summary>
        public Rectangle GetRect()
        {
            if (_usefulRectangle.Width > 0 && _usefulRectangle.Height > 0)
            {
                return _usefulRectangle;
            }

            return this.ClientRectangle;
        }
        #endregion

        #region [ペイントを抑止する]
        /// <summary>
        /// 表示を更新しないようにします。
        /// </summary>
        public void SuspendPaint()
        {
            this._suspend = true;
        }

        /// <summary>
        /// 表示を更新を再開します。
        /// </summary>
        public void ResumePaint()
        {
            this._suspend = false;
        }

        #endregion

        #region [文字置換]
        public void Replace(string oldValue, string newValue)
        {
            int end = 0;
            int start = 0;

            // Find returns -1 once nothing more matches, which ends the loop. The search resumes
            // after the inserted text, so a newValue that contains oldValue cannot loop forever:
            // replacing "a" with "aa" in "a" finds index 0 and then resumes at 2.
            while (start <= this.TextLength && (end = this.Find(oldValue, start, RichTextBoxFinds.MatchCase)) >= 0)
            {
                this.Select(end, oldValue.Length);
                this.SelectedText = newValue;
                // A null newValue counts as length 0, so the search resumes where the removed text
                // began.
                start = end + (newValue ?? string.Empty).Length;
            }
        }

        public void InsertImage(Image image)
        {
            StringBuilder rtf = new StringBuilder();

            rtf.Append(RTF_HEADER);
            rtf.Append("{");
            rtf.Append("\\fonttbl");
            rtf.Append("{");
            rtf.Append("\\f0");
            rtf.Append("\\");
            rtf.Append("fnil");
            rtf.Append("\\");
            rtf.Append("fcharset128 ");
            rtf.Append(this.Font.Name);
            rtf.Append(";");
            rtf.Append("}");
            rtf.Append("}");
            rtf.Append(GetImagePrefix(image));
            rtf.Append(GetRtfImage(image));

            // The picture replaces the current selection, or is inserted at the caret when nothing
            // is selected.
            this.SelectedRtf = rtf.ToString();

        }

        private string GetFontTable(Font font)
        {
            StringBuilder sb = new StringBuilder();
            //フォント情報を挿入
            sb.Append("{");
            sb.Append("\\fonttbl");
            sb.Append("{");
            sb.Append("\\f0");
            sb.Append("\\");
            sb.Append("fnil");
            sb.Append("\\");
            sb.Append("fcharset128 ");
            sb.Append(font.Name);
            sb.Append(";}");
            sb.Append("}");

            return sb.ToString();
        }

        private string GetImagePrefix(Image image)
        {
            StringBuilder rtf = new StringBuilder();
            int twipsPerInchX;
            int twipsPerInchY;
            int hmmPerInchX;
            int hmmPerInchY;

            //画像を指定デバイスの解像度でどのくらいの大きさで表示するか
            hmmPerInchX = (int)Math.Round((image.Width / this._dpiX) * HMM_PER_INCH);
            // The picture size is in hundredths of a millimetre. At 96 dpi, a 192 px wide image is
            // 2 inches, which gives picw 5080.
            hmmPerInchY = (int)Math.Round((image.Height / this._dpiY) * HMM_PER_INCH);

            //トワpス単位に変換(Word上での大きさの単位はトワpス単位を採用している為)
            twipsPerInchX = (int)Math.Round((image.Width / this._dpiX) * TWIPS_PER_INCH);
            // The display size is in twips. The same 192 px at 96 dpi gives picwgoal 2880.
            twipsPerInchY = (int)Math.Round((image.Height / this._dpiY) * TWIPS_PER_INCH);

            //参考：Microsoft　サポート資料
            //RTF ファイルでビットマップを作成するか、RTF のエディットコントロールへビットマップを貼り付ける
            //http://support.microsoft.com/default.aspx?scid=kb;ja;117545

            //WindowsメタファイルをRTFエディットボックスへ挿入する書式
            rtf.Append(@"{\pict\wmetafile8");
            // picw must be written before pich. GetMaxImageSize and GetSizeFromCharIndex read the
            // matches in that order.
            rtf.AppendFormat(@"{0}{1}", PICW, hmmPerInchX);
            rtf.AppendFormat(@"{0}{1}", PICH, hmmPerInchY);
            rtf.AppendFormat(@"\picwgoal{0}", twipsPerInchX);
            rtf.AppendFormat(@"\pichgoal{0}", twipsPerInchY);
            rtf.Append(" ");

            return rtf.ToString();
        }

        private string GetRtfImage(Image image)
        {
            StringBuilder rtf = new StringBuilder();

            //指定画像からWindows形式のMetaFile形式のイメージを作成する
            Metafile mf = null;
            try
            {
                using (Graphics g = this.CreateGraphics())
                using (MemoryStream ms = new MemoryStream())
                {
                    IntPtr hdc = g.GetHdc();
                    // The metafile is recorded against this control's screen DC. The DC is
                    // released before anything is drawn into the metafile.
                    mf = new Metafile(ms, hdc);
                    g.ReleaseHdc(hdc);
                }

                using (Graphics g = Graphics.FromImage(mf))
                {
                    // The image is drawn at its pixel size so the metafile matches the picw/pich
                    // values from GetImagePrefix.
                    g.DrawImage(image, new Rectangle(0, 0, image.Width, image.Height));
                }

                IntPtr henhmetafile = mf.GetHenhmetafile();

                //Windows形式のMetaFile形式からRTF形式に変換する
                uint bufferSize = GdipEmfToWmfBits(henhmetafile, 0, null, MM_ANISOTROPIC, EmfToWmfBitsFlags.EmfToWmfBitsFlagsDefault);
                byte[] arrBuffer = new byte[bufferSize];
                GdipEmfToWmfBits(henhmetafile, bufferSize, arrBuffer, MM_ANISOTROPIC, EmfToWmfBitsFlags.EmfToWmfBitsFlagsDefault);
                // The handle is the caller's once GetHenhmetafile has handed it out.
                DeleteEnhMetaFile(henhmetafile);

                //RTF形式のコードを挿入する
                for (int index = 0; index < arrBuffer.Length; ++index)
                {
                    // The \wmetafile8 picture data is written as two uppercase hex digits per
                    // byte.
                    rtf.AppendFormat("{0:X2}", arrBuffer[index]);
                }

                // The first brace closes the \pict group opened in GetImagePrefix. The second
                // closes the document group opened by RTF_HEADER in InsertImage.
                rtf.Append("}}");

                return rtf.ToString();
            }
            finally
            {
                // The metafile is disposed even if conversion throws, after its bits have been
                // copied into the hex string.
                if (mf != null)
                {
                    mf.Dispose();
                }
            }
        }

        #region [GdipEmfToWmfBits]

        private enum EmfToWmfBitsFlags
        {
            EmfToWmfBitsFlagsDefault = 0x00000000,
            EmfToWmfBitsFlagsEmbedEmf = 0x00000001,
            EmfToWmfBitsFlagsIncludePlaceable = 0x00000002,
            EmfToWmfBitsFlagsNoXORClip = 0x00000004
        }

        [DllImport("gdiplus.dll")]
        private static extern uint GdipEmfToWmfBits(IntPtr hEmf, uint uBufferSize, byte[] bBuffer, int iMappingMode, EmfToWmfBitsFlags flags);

        [DllImport("gdi32.dll")]
        private static extern bool DeleteEnhMetaFile(IntPtr hemf);

        #endregion

        #endregion

        #region [画像挿入時に必要な画像サイズを取得する]
        public Size GetMaxImageSize()
        {
            Size maxImageSize = new Size(0, 0);
            Regex regex = new Regex(@"\\(picw|pich|picwgoal|pichgoal)[0-9]+");
            MatchCollection matches = regex.Matches(this.Rtf);

            // Each picture is expected to yield four matches in the order picw, pich, picwgoal,
            // pichgoal. Only the first two of each group are read.
            for (int i = 0; i < matches.Count; i += 4)
            {
                int start = matches[i].Value.IndexOf(PICW) + PICW.Length;
                int widthPicw = Convert.ToInt32(matches[i].Value.Substring(start));

                start = matches[i + 1].Value.IndexOf(PICH) + PICH.Length;
                int heightPich = Convert.ToInt32(matches[i + 1].Value.Substring(start));

                // This converts back to pixels with the same DPI used at insertion, so 5080 at 96
                // dpi gives 192 again.
                int width = (int)Math.Round((widthPicw / (float)HMM_PER_INCH) * this._dpiX);
                int height = (int)Math.Round((heightPich / (float)HMM_PER_INCH) * this._dpiY);

                // Pictures are compared by area, so the result is the single largest picture, not
                // the largest width and height taken separately.
                if ((width * height) > (maxImageSize.Width * maxImageSize.Height))
                {
                    maxImageSize = new Size(width, height);
                }
            }

            return maxImageSize;
        }
        #endregion

        #region [印刷処理]
        public int Print(int charFrom, int charTo, PrintPageEventArgs e)
        {
            IntPtr hdc = e.Graphics.GetHdc();

            RECT rcDraw;
            // The margin bounds are in hundredths of an inch and EM_FORMATRANGE expects twips.
            // anInch turns 100 into 1440.
            rcDraw.Top = (int)((e.MarginBounds.Top) * anInch);
            rcDraw.Bottom = (int)(e.MarginBounds.Bottom * anInch);
            rcDraw.Left = (int)((e.MarginBounds.Left) * anInch);
            rcDraw.Right = (int)(e.MarginBounds.Right * anInch);

            RECT rcPage;
            rcPage.Top = (int)(e.PageBounds.Top * anInch);
            rcPage.Bottom = (int)(e.PageBounds.Bottom * anInch);
            rcPage.Left = (int)(e.PageBounds.Left * anInch);
            rcPage.Right = (int)(e.PageBounds.Right * anInch);

            //印刷する文字の範囲
            FORMATRANGE fmtRange;
            fmtRange.chrg.cpMax = charTo;
            fmtRange.chrg.cpMin = charFrom;
            fmtRange.hdc = hdc;
            fmtRange.hdcTarget = hdc;
            fmtRange.rc = rcDraw;
            fmtRange.rcPage = rcPage;

            // A wParam of 1 makes EM_FORMATRANGE render the text as well as measure it.
            IntPtr wParam = new IntPtr(1);
            //マネージ オブジェクトをアンマネージ メモリにコピー
            IntPtr pFmtRange = Marshal.AllocCoTaskMem(Marshal.SizeOf(fmtRange));
            Marshal.StructureToPtr(fmtRange, pFmtRange, false);

            IntPtr res = SendMessage(this.Handle, EM_FORMATRANGE, wParam, pFmtRange);

            Marshal.FreeCoTaskMem(pFmtRange);
            // The HDC is released only after the message returns, because the control draws into
            // it during SendMessage.
            e.Graphics.ReleaseHdc(hdc);

            // The result is the index of the first character that did not fit, so a caller can
            // pass it as charFrom for the next page.
            return res.ToInt32();
        }

        #endregion

        #region [コントロールの内容をGraphicsインスタンスへ描画]
        public bool PaintToGraphics(Graphics g, Rectangle drawRectangle)
        {
            IntPtr hdc = g.GetHdc();

            RECT rcDraw;
            // drawRectangle is scaled by the same factor, so its values are treated as hundredths
            // of an inch.
            rcDraw.Top = (int)((drawRectangle.Top) * anInch);
            rcDraw.Bottom = (int)(drawRectangle.Bottom * anInch);
            rcDraw.Left = (int)((drawRectangle.Left) * anInch);
            rcDraw.Right = (int)(drawRectangle.Right * anInch);

            RECT rcPage;
            rcPage.Top = (int)((this.ClientRectangle.Top) * anInch);
            rcPage.Bottom = (int) (this.ClientRectangle.Bottom * anInch);
            rcPage.Left = (int) ((this.ClientRectangle.Left) * anInch);
            rcPage.Right = (int)(this.ClientRectangle.Right * anInch);

            FORMATRANGE fmtRange;
            fmtRange.hdc = hdc;
            fmtRange.hdcTarget = hdc;
            fmtRange.rc = rcDraw;
            fmtRange.rcPage = rcPage;
            fmtRange.chrg.cpMin = 0;
            // A cpMax of -1 formats through the end of the text.
            fmtRange.chrg.cpMax = -1;

            IntPtr wParam = new IntPtr(1);
            //マネージ オブジェクトをアンマネージ メモリにコピー
            IntPtr pFmtRange = Marshal.AllocCoTaskMem(Marshal.SizeOf(fmtRange));
            Marshal.StructureToPtr(fmtRange, pFmtRange, false);

            IntPtr res = SendMessage(this.Handle, EM_FORMATRANGE, wParam, pFmtRange);

            Marshal.FreeCoTaskMem(pFmtRange);
            g.ReleaseHdc(hdc);

            // The method returns false when the formatted range stopped before the last character,
            // meaning the text did not fit.
            if (res.ToInt32() < TextLength)
                return false;
            else
                return true;
        }

        public bool PaintToGraphics(Graphics g, RectangleF drawRectangle)
        {
            // Float coordinates are truncated toward zero, not rounded.
            return PaintToGraphics(g, new Rectangle((int)drawRectangle.Left, (int)drawRectangle.Top, (int)drawRectangle.Width, (int)drawRectangle.Height));
        }

        public bool PaintToGraphics(Graphics g, int left, int top, int width, int height)
        {
            return PaintToGraphics(g, new Rectangle(left, top, width, height));
        }

        public bool PaintToGraphics(Graphics g, float left, float top, float width, float height)
        {
            return PaintToGraphics(g, new Rectangle((int)left, (int)top, (int)width, (int)height));            
        }
        #endregion

        #region [SendMessage]
        [DllImport("USER32.dll")]
        private static extern IntPtr SendMessage(IntPtr hWnd, Int32 wMsg, IntPtr wParam, IntPtr lParam);

        #endregion

        #region [ IsProtrudeChar ]
        public bool IsProtrudeChar()
        {
            Size maxSize = GetRect().Size;
            Size maxImageSize = GetMaxImageSize();
            //画像が最大表示領域よりも大きい場合は、はみ出しとする。

            if ((maxImageSize.Width > maxSize.Width) ||
                (maxImageSize.Height > maxSize.Height))
            {
                return true;
            }

            // Later measurements call Select, so the caret and selection are moved by this check
            // and are not restored.
            this.Select(0, 0);                          //キャレットの位置をTOPに飛ばすついで
            // Text.Length is one past the last character, so the position is taken where the next
            // character would go.
            int end = this.Text.Length;                 //テキストの末尾
            int line = this.GetLineFromCharIndex(end);  //テキスト内の末尾の行
            int index = this.GetFirstCharIndexFromLine(line);    //テキスト内の最終行の最初の文字の位置

            Point position = this.GetPositionFromCharIndex(end);    //最終文字の位置を取得する

            if ((position.X > maxSize.Width) || (position.Y > maxSize.Height))
            {
                return true;
            }

            //最後の文字が最終行の右端で、以下の判定をすり抜けて描画領域に収まってしまう可能性があるので、
            //ここで判定する必要がある。
            if ((position.X + GetSizeFromCharIndex(end).Width) > maxSize.Width)
            {
                return true;
            }

            // Only the last line is scanned. Each character's height is added to the Y position of
            // the end of the text.
            for (int i = end; i >= index; i--)//最終行のみ
            {
                if ((position.Y + GetSizeFromCharIndex(i).Height) > maxSize.Height)
                {
                    return true;
                }
            }

            return false;
        }

        private Size GetSizeFromCharIndex(int index)
        {
            Size drawSize = new Size(0, 0);

            // Selecting one character lets SelectionType report whether it is text or an embedded
            // picture.
            this.Select(index, 1);


            #region [TEXTの場合]
            if (this.SelectionType == RichTextBoxSelectionTypes.Text)
            {
                // For text, the width comes from the font's point size and the height from the
                // font's line height.
                drawSize = new Size((int)this.SelectionFont.SizeInPoints, (int)this.SelectionFont.GetHeight());
            }
            #endregion

            #region [CHAR→画像形式の場合]
            else if (this.SelectionType == RichTextBoxSelectionTypes.Object)
            {
                Regex regex = new Regex(@"\\(picw|pich|picwgoal|pichgoal)[0-9]+");
                // For a picture, the first picw and pich in the selected RTF give its size,
                // converted to pixels with the stored DPI.
                MatchCollection matches = regex.Matches(this.SelectedRtf);
                int start = matches[0].Value.IndexOf(PICW) + PICW.Length;
                int widthPicw = Convert.ToInt32(matches[0].Value.Substring(start));

                start = matches[1].Value.IndexOf(PICH) + PICH.Length;
                int heightPich = Convert.ToInt32(matches[1].Value.Substring(start));

                drawSize = new Size((int)Math.Round((widthPicw / (float)HMM_PER_INCH) * this._dpiX), (int)Math.Round((heightPich / (float)HMM_PER_INCH) * this._dpiY));
            }
            #endregion

            return drawSize;
        }
        #endregion
    }
}
