/*
 * Builds a mail dialog with a sender address and name, a list of recipients, a subject, a body and
 * the name of one attached file. The base form lays its editors out in a three-column table. Typed
 * addresses are split into list entries when Add is clicked or Enter is pressed, and selected
 * entries can be removed. The derived form fills the editors from its public string fields when it
 * loads, so those fields must be set before it is shown. When the form closes with the Send
 * button, it passes itself and the attachment path to CommonPreview.SendMail; if that throws, the
 * error is shown and the form stays open.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace PublicLib
{
    // 메일 작성: 보내는 사람, 받는 사람 목록, 제목, 내용
    public class EMailForm : XtraForm
    {
        public TextEdit textEdit_Sender = new TextEdit();
        public TextEdit textEdit_SenderName = new TextEdit();
        public TextEdit textEdit_TO = new TextEdit();
        public ListView listView_TO = new ListView { View = View.List, Height = 60 };
        public TextEdit textEdit_Subject = new TextEdit();
        public MemoEdit memoEdit_Contents = new MemoEdit { Height = 150 };
        protected LabelControl labelControl_Attach = new LabelControl { AutoSize = true };
        /// <summary>
        /// The Yes result closes the form and is the value that EMailType1Form.OnFormClosing tests
        /// before sending, so any other result closes the form without sending.
        /// </summary>
        protected SimpleButton simpleButton_Send = new SimpleButton { Text = "보내기", DialogResult = DialogResult.Yes };

        public EMailForm()
        {
            SimpleButton simpleButton_Add = new SimpleButton { Text = "추가" };
            SimpleButton simpleButton_Remove = new SimpleButton { Text = "삭제" };
            SimpleButton simpleButton_Cancel = new SimpleButton { Text = "취소", DialogResult = DialogResult.Cancel };

            Text = "메일 발송";
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(520, 420);
            // Escape presses this button, which closes the form with Cancel and so skips sending.
            CancelButton = simpleButton_Cancel;

            TableLayoutPanel table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 3, Padding = new Padding(6) };
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 90));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 70));
            AddRow(table, "보내는 사람", textEdit_Sender, null);
            AddRow(table, "이름", textEdit_SenderName, null);
            AddRow(table, "받는 사람", textEdit_TO, simpleButton_Add);
            AddRow(table, "", listView_TO, simpleButton_Remove);
            AddRow(table, "제목", textEdit_Subject, null);
            AddRow(table, "내용", memoEdit_Contents, null);
            AddRow(table, "첨부", labelControl_Attach, null);

            // Right-to-left flow puts the first control added at the far right, so Cancel ends up
            // at the right edge and Send to its left.
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
            buttons.Controls.Add(simpleButton_Cancel);
            buttons.Controls.Add(simpleButton_Send);
            // Windows Forms docks the control added last first, so the bottom button strip takes
            // its 34 pixels before the Fill table takes the rest; if the two Adds were swapped,
            // the table would cover the buttons.
            Controls.Add(table);
            Controls.Add(buttons);

            simpleButton_Add.Click += (s, e) => AddAddress();
            textEdit_TO.KeyPress += (s, e) =>
            {
                // Only Enter adds the typed text. Marking that key handled keeps the text box from
                // acting on it further, while every other key passes through untouched.
                if (e.KeyChar != '\r') return;
                AddAddress();
                e.Handled = true;
            };
            // The loop removes entry 0 of SelectedItems again and again, because that collection
            // shrinks with each removal and cannot be walked with a foreach while it changes.
            simpleButton_Remove.Click += (s, e) =>
            {
                while (listView_TO.SelectedItems.Count > 0) listView_TO.Items.Remove(listView_TO.SelectedItems[0]);
            };
        }

        /// <summary>
        /// Each call fills exactly one three-cell row: the caption, the control stretched across
        /// the middle column, and the button. With no button, an empty Label takes the last cell so
        /// the next row's caption still starts in the first column.
        /// </summary>
        private static void AddRow(TableLayoutPanel table, string caption, Control control, Control button)
        {
            control.Dock = DockStyle.Fill;
            table.Controls.Add(new LabelControl { Text = caption, AutoSize = true, Anchor = AnchorStyles.Left });
            table.Controls.Add(control);
            table.Controls.Add(button ?? new Label());
        }

        protected void AddAddress()
        {
            // For "A; B,,C" the split gives "A", " B" and "C", and the empty piece between the two
            // commas is dropped. Each piece that UtilClass.isNull does not reject is added
            // trimmed.
            foreach (string address in textEdit_TO.Text.Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries))
                if (!UtilClass.isNull(address)) listView_TO.Items.Add(address.Trim());
            // Clearing the box keeps the same text from being added twice on the next Add or
            // Enter.
            textEdit_TO.Text = "";
        }
    }

    // 출력물 첨부 메일: 받는 사람, 제목, 내용을 채워서 보여주고 CommonPreview의 발송 코드로 보냄
    public class EMailType1Form : EMailForm
    {
        public string m_strAttachFile = "";
        public string m_strMailTo = "";
        public string m_strSubject = "";
        public string m_strContent = "";

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            textEdit_Sender.Text = ConstClass._USR_EMAIL;
            textEdit_SenderName.Text = ConstClass._USR_NM;
            textEdit_TO.Text = m_strMailTo;
            // The preset recipients go through the same split as typed input, so m_strMailTo may
            // hold several addresses separated by ';' or ','.
            AddAddress();
            textEdit_Subject.Text = m_strSubject;
            memoEdit_Contents.Text = m_strContent;
            labelControl_Attach.Text = System.IO.Path.GetFileName(m_strAttachFile);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            // Only the Send button's Yes result sends. Cancel, Escape and the window's close box
            // all close the form without sending.
            if (DialogResult != DialogResult.Yes) return;
            try
            {
                CommonPreview.SendMail(this, this, m_strAttachFile);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                // Cancelling the close keeps the dialog open with everything entered, so the user
                // can change it and press Send again.
                e.Cancel = true;
            }
        }
    }
}
