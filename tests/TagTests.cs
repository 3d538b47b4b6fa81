/*
 * Exercises the tags popup that serves two text boxes on Form1: the filter box tbxTag, opened by
 * btnTagsTag, and the list tag box tbxListTag, opened by btnTagsListTag. Checking items rewrites
 * the box the popup was opened for as space-separated tags, and the list is filtered by the filter
 * box. A second test checks that tags survive btnApplication and a restart.
 */
using System.Drawing;
using System.Windows.Forms;
using MW07;
using Xunit;
using static MultiWallpaper.Tests.Gui;
using static MultiWallpaper.Tests.ListTests;

namespace MultiWallpaper.Tests
{
    public class TagTests
    {
        [Fact]
        public void TagsPopupFiltersTheListAndEditsTheTagBoxes()
        {
            Fresh();
            using (Form1 form = Start())
            {
                AddCombination(form, "A", "x y");
                AddCombination(form, "B", "y");
                tags popup = Get<tags>(form, "tags_form");
                CheckedListBox boxes = Get<CheckedListBox>(popup, "clbTags");
                TextBox filter = Get<TextBox>(form, "tbxTag");

                //∨ でタグ欄の下に開く
                Click(form, "btnTagsTag");
                Assert.True(popup.Visible);
                // The tags "x y" and "y" merge into x and y with no duplicate.
                Assert.Equal(new[] { "x", "y" }, popup.GetAllTags());
                // The popup's top is one pixel above the filter box's bottom edge.
                Assert.Equal(filter.PointToScreen(Point.Empty).Y + filter.Height - 1, popup.Top);
                Assert.Equal("×", Get<Button>(form, "btnTagsTag").Text);

                boxes.SetItemChecked(0, true);
                Assert.Equal("x", filter.Text);
                // Only A carries x, so the list shrinks to one item; after x is unchecked, "y"
                // matches both and two items return.
                Assert.Equal("A", WaitList(form, 1).Items[0].Text);
                boxes.SetItemChecked(1, true);
                Assert.Equal("x y", filter.Text);
                boxes.SetItemChecked(0, false);
                Assert.Equal("y", filter.Text);
                WaitList(form, 2);

                //∧ で名前の横のタグ欄に対して開き直すと、そこに入っているタグにチェックが付く
                Get<TextBox>(form, "tbxListTag").Text = "x";
                Click(form, "btnTagsListTag");
                // Reopening for tbxListTag resets the other button to ∨ and leaves the filter box
                // at "y".
                Assert.Equal("∨", Get<Button>(form, "btnTagsTag").Text);
                Assert.True(boxes.GetItemChecked(0));
                Assert.False(boxes.GetItemChecked(1));
                boxes.SetItemChecked(1, true);
                Assert.Equal("x y", Get<TextBox>(form, "tbxListTag").Text);
                Assert.Equal("y", filter.Text);

                //ほかの場所をクリックすると閉じて、ボタンが元に戻る
                Call(popup, "tags_Deactivate", null, System.EventArgs.Empty);
                Assert.False(popup.Visible);
                Assert.Equal("∧", Get<Button>(form, "btnTagsListTag").Text);
            }
        }

        [Fact]
        public void TagsAreSavedAndLoadedAgain()
        {
            Fresh();
            using (Form1 form = Start())
            {
                AddCombination(form, "A", "x y");
                Click(form, "btnApplication");
            }
            using (Form1 form = Start())
            {
                // The tags come back both in the popup and in Settings.tag_data.
                Assert.Equal(new[] { "x", "y" }, Get<tags>(form, "tags_form").GetAllTags());
                Assert.Equal(new[] { "x", "y" }, Get<Settings>(form, "settings_class").tag_data);
            }
        }
    }
}
