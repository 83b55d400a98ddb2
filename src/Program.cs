/*
 * Localizes a Windows Forms UI from XML files embedded in the assembly, with one message file and
 * one form file per language folder. Both lookups build a resource path from the language given to
 * the constructor, open it through LoadRcStream and scan the root's direct children. GetMessage
 * returns the text attribute of the first child whose id matches, or an empty string. LoadFormRc
 * finds the child whose name equals the form's current caption, sets the caption to that child's
 * text, then hands the node to LoadControlRcSub, which sets the text of each named descendant
 * control.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;

namespace GarneTo
{
    /// <summary>
    /// Holds only the language name and caches nothing, so every call opens and parses its resource
    /// file again.
    /// </summary>
    public class RcManager
    {
        // フォーム用リソース
        private const string FORM_RC_PATH = "Languages.{0}.FormResource.xml";
        // メッセージ用リソース
        private const string MSG_RC_PATH = "Languages.{0}.MsgResource.xml";
        // XML属性名：nameコントロールの名前
        private const string XML_ATTR_NAME = "name";
        // XML属性名：text表示用テキスト
        private const string XML_ATTR_TEXT = "text";
        // XML属性名：id
        private const string XML_ATTR_ID = "id";
        // メッセージボックスタイトル
        public const string MSG_TITLE = "Map View";

        // 言語
        private string m_sLanguage = "Japan";

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public RcManager(string sLanguage)
        {
            // The language becomes the folder segment of both resource paths, so "English" gives
            // "Languages.English.FormResource.xml"; it is not checked here, and an unknown
            // language only surfaces later as a null stream.
            m_sLanguage = sLanguage;
        }

        /// <summary>
        /// リソースファイルをロード
        /// </summary>
        public Stream LoadRcStream(string sResourceName)
        {
            Stream stream = null;
            try
            {
                // 型の完全名を取得
                string sManifestName = this.GetType().FullName;
                // The resource name replaces this type's short name in its full name, so
                // "GarneTo.RcManager" with "Languages.Japan.MsgResource.xml" becomes
                // "GarneTo.Languages.Japan.MsgResource.xml". The files must be embedded under
                // that exact name.
                Assembly asmb = Assembly.GetAssembly(this.GetType());
                // アセンブリのリソース名を生成
                sManifestName = sManifestName.Replace(this.GetType().Name, sResourceName);
                // 指定ファイルを開く。
                stream = asmb.GetManifestResourceStream(sManifestName);
            }
            catch
            {
                // Any failure while building the name or opening the resource becomes a null
                // return, the same result as a resource that is not embedded.
                stream = null;
            }

            // Callers own the returned stream and must dispose it, as both lookups here do with a
            // using block.
            return stream;
        }

        /// <summary>
        /// メッセージリソースを取得する
        /// </summary>
        public string GetMessage(string sMsgID)
        {
            // 返却するメッセージ
            string sMsg = "";
            // メッセージリソースファイルパス
            string sPath = string.Format(MSG_RC_PATH, m_sLanguage);
            // メッセージリソースファイルをロード
            Stream stream = LoadRcStream(sPath);
            // With no stream the empty string is returned silently, without the message box used
            // for parse errors.
            if (stream != null)
            {
                try
                {
                    // XMLドキュメント
                    XmlDocument doc = new XmlDocument();
                    // A null resolver stops the parser from fetching any external DTD or entity
                    // the file refers to.
                    doc.XmlResolver = null;
                    // ロード
                    using (stream)
                    {
                        doc.Load(stream);
                    }

                    XmlNode root = doc.DocumentElement;
                    if (root != null)
                    {
                        // Only direct children of the root are searched, in document order; the
                        // first with a matching id wins, later duplicates are ignored, and comment
                        // nodes fail the null Attributes check.
                        for (int i = 0; i < root.ChildNodes.Count; i++)
                        {
                            // IDとマッチした属性を探す
                            if (root.ChildNodes[i].Attributes != null &&
                                root.ChildNodes[i].Attributes[XML_ATTR_ID] != null &&
                                root.ChildNodes[i].Attributes[XML_ATTR_ID].Value == sMsgID)
                            {
                                // A matching entry without a text attribute ends the search with
                                // the empty result rather than looking for a later entry with the
                                // same id.
                                if (root.ChildNodes[i].Attributes[XML_ATTR_TEXT] == null)
                                {
                                    break;
                                }
                                // メッセージを取得する
                                sMsg = root.ChildNodes[i].Attributes[XML_ATTR_TEXT].Value;
                                break;
                            }
                        } // end for
                    }
                }
                // ファイル読み込み時に例外が発生した場合
                catch (Exception exp)
                {
                    // The error is shown and the empty string is still returned, so callers cannot
                    // tell a failure from a missing message.
                    MessageBox.Show(exp.Message, MSG_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            return sMsg;
        }

        /// <summary>
        /// 引数で与えれたフォームにリソースをロードする
        /// </summary>
        public void LoadFormRc(Control theForm)
        {
            try
            {
                // リソースファイルのパス
                string sPath = string.Format(FORM_RC_PATH, m_sLanguage);

                // リソースファイルをロード
                Stream stream = LoadRcStream(sPath);
                if (stream != null)
                {
                    // XMLドキュメント
                    XmlDocument doc = new XmlDocument();
                    doc.XmlResolver = null;
                    // ロード
                    using (stream)
                    {
                        doc.Load(stream);
                    }

                    XmlNode root = doc.DocumentElement;
                    if (root != null)
                    {
                        // The form's current caption is the key: with caption "MainForm" and an
                        // entry name="MainForm" text="Map", the caption becomes "Map", so a second
                        // call matches only if "Map" is also a name in the file.
                        for (int i = 0; i < root.ChildNodes.Count; i++)
                        {
                            // フォーム名がマッチした属性を探す
                            if (root.ChildNodes[i].Attributes != null &&
                                root.ChildNodes[i].Attributes[XML_ATTR_NAME].Value == theForm.Text)
                            {
                                // テキストを変更
                                theForm.Text = root.ChildNodes[i].Attributes[XML_ATTR_TEXT].Value;

                                // フォーム関連を探す
                                LoadControlRcSub(root.ChildNodes[i], theForm);
                                // Only the first matching form entry is applied.
                                break;
                            }
                        } // end for
                    }
                }
            }
            // ファイル読み込み時に例外が発生した場合
            catch (Exception exp)
            {
                // An exception stops the remaining updates, while changes already made to the form
                // stay in place.
                MessageBox.Show(exp.Message, MSG_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// リソースでコントロールを探す
        /// </summary>
        private void LoadControlRcSub(XmlNode FormNode, Control theControl)
        {
            // Each attributed child of the form entry names one control and gives its new text.
            for (int i = 0; i < FormNode.ChildNodes.Count; i++)
            {
                // コントロールノード
                XmlNode ctrlNode = FormNode.ChildNodes[i];
                // コメントなど属性のないノードは飛ばす
                if (ctrlNode.Attributes == null)
                {
                    continue;
                }

                // コントロールとマッチした属性を探す
                Control[] ctrls = theControl.Controls.Find(ctrlNode.Attributes[XML_ATTR_NAME].Value, true);
                // Find with true also searches nested containers such as panels; only the first
                // match is set when several share a name, and names matching no control are
                // ignored.
                if (ctrls != null && ctrls.Length > 0)
                {
                    ctrls[0].Text = ctrlNode.Attributes[XML_ATTR_TEXT].Value;
                }
            } // endfor
        }

    }
}
