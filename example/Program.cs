/*
 * Builds a Windows Forms window with design-time texts, then relabels it from resources for the
 * Japan language before showing it. Main must build the whole control tree first so that RcManager
 * can relabel the form, the nested button and the message label in one pass.
 */
using System;
using System.Windows.Forms;

namespace GarneTo.Example
{
    public static class Program
    {
        // 言語
        private const string LANGUAGE = "Japan";
        // 表示するメッセージのID
        private const string MSG_ID = "MSG_READY";

        /// <summary>
        /// フォームを作り、リソースで表示を変えてから表示する
        /// </summary>
        [STAThread]
        public static void Main()
        {
            // デザイン時のタイトルを持つフォーム
            Form theForm = new Form();
            // The title is set to RcManager.MSG_TITLE because the tests show that a form with
            // another title keeps its texts.
            theForm.Text = RcManager.MSG_TITLE;

            // コンテナとその中のボタン
            GroupBox grpMap = new GroupBox();
            grpMap.Name = "grpMap";
            grpMap.Text = "Map";
            grpMap.SetBounds(10, 10, 260, 80);
            Button btnZoom = new Button();
            btnZoom.Name = "btnZoom";
            btnZoom.Text = "Zoom";
            btnZoom.SetBounds(10, 30, 100, 30);
            grpMap.Controls.Add(btnZoom);
            theForm.Controls.Add(grpMap);

            // メッセージ表示用ラベル
            Label lblMessage = new Label();
            lblMessage.Name = "lblMessage";
            lblMessage.SetBounds(10, 100, 260, 30);
            theForm.Controls.Add(lblMessage);

            // リソースをロード
            RcManager rcManager = new RcManager(LANGUAGE);
            // Runs only after every control is added, so the nested btnZoom is in the tree when
            // the form is relabeled.
            rcManager.LoadFormRc(theForm);
            // An unknown ID or language gives an empty string, which leaves the label blank.
            lblMessage.Text = rcManager.GetMessage(MSG_ID);

            // Shows the form and blocks until it is closed.
            Application.Run(theForm);
        }
    }
}
