/*
 * xUnit tests for RcManager that cover relabeling a form and its nested controls, looking up
 * messages by ID and language, and opening embedded resource streams by name. Each test creates
 * its own RcManager and forms, so the tests share no state.
 */
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace GarneTo.Tests
{
    public class RcManagerTests
    {
        /// <summary>
        /// Makes a form titled sTitle holding grpMap, with btnZoom nested inside it.
        /// </summary>
        private static Form MakeForm(string sTitle)
        {
            Form theForm = new Form();
            // The title comes from the caller so that a test can decide whether it matches
            // RcManager.MSG_TITLE.
            theForm.Text = sTitle;
            GroupBox grpMap = new GroupBox();
            grpMap.Name = "grpMap";
            Button btnZoom = new Button();
            btnZoom.Name = "btnZoom";
            btnZoom.Text = "Zoom";
            // The button sits inside the group box rather than on the form, so the tests check
            // that relabeling reaches nested controls.
            grpMap.Controls.Add(btnZoom);
            theForm.Controls.Add(grpMap);
            return theForm;
        }

        [Fact]
        public void LoadFormRc_RelabelsMatchingFormAndNestedControl_LeavesOtherForm()
        {
            RcManager rcManager = new RcManager("Japan");
            using (Form theForm = MakeForm(RcManager.MSG_TITLE))
            using (Form otherForm = MakeForm("Other"))
            {
                rcManager.LoadFormRc(theForm);
                // The second form differs from the first only in its title, which shows that
                // relabeling depends on the form title.
                rcManager.LoadFormRc(otherForm);

                Assert.Equal("地図ビュー", theForm.Text);
                // Find must search all children because btnZoom is inside grpMap.
                Assert.Equal("拡大", theForm.Controls.Find("btnZoom", true)[0].Text);
                Assert.Equal("Other", otherForm.Text);
                // The button inside the form that did not match also keeps its design-time text.
                Assert.Equal("Zoom", otherForm.Controls.Find("btnZoom", true)[0].Text);
            }
        }

        [Fact]
        public void GetMessage_KnownIdGivesText_UnknownIdOrLanguageGivesEmpty()
        {
            Assert.Equal("準備ができました。", new RcManager("Japan").GetMessage("MSG_READY"));
            // A missing ID returns an empty string, not null and not an exception.
            Assert.Equal("", new RcManager("Japan").GetMessage("NO_SUCH_ID"));
            // The English resources have no MSG_READY text, so the result is empty as well.
            Assert.Equal("", new RcManager("English").GetMessage("MSG_READY"));
        }

        [Fact]
        public void LoadRcStream_GivesStreamForEmbeddedName_NullForMissing()
        {
            RcManager rcManager = new RcManager("Japan");
            using (Stream stream = rcManager.LoadRcStream("Languages.Japan.MsgResource.xml"))
            {
                Assert.NotNull(stream);
            }
            // A missing resource name returns null rather than throwing.
            Assert.Null(rcManager.LoadRcStream("Languages.Japan.Missing.xml"));
        }
    }
}
