/*
 * Shows the registered tags as a checklist popup for Form1's tag input: Form1 fills it, syncs the
 * checks from the typed tags, and each user check or uncheck is reported back through TagAdd or
 * TagRemove.
 */
using System;
using System.Windows.Forms;

namespace MW07
{
    /// <summary>
    /// 登録されているタグをチェックボックスで選ぶポップアップです。
    /// </summary>
    public partial class tags : Form
    {
        /// <summary>
        /// Must be assigned before the user interacts, because the check and deactivate handlers
        /// call into it.
        /// </summary>
        public Form1 form1;

        //チェックをコードから変えている間はForm1に知らせない
        bool bool_checking = false;

        public tags()
        {
            InitializeComponent();
        }

        //表示してもテキストボックスからフォーカスを奪わない
        protected override bool ShowWithoutActivation
        {
            get { return true; }
        }

        public void AddTag(string tag)
        {
            clbTags.Items.Add(tag);
        }

        public void ClearTag()
        {
            clbTags.Items.Clear();
        }

        public string[] GetAllTags()
        {
            string[] all_tags = new string[clbTags.Items.Count];
            clbTags.Items.CopyTo(all_tags, 0);
            return all_tags;
        }

        //入力されているタグにチェックを入れる
        public void CheckInputedTag(string[] inputed_tags)
        {
            // ItemCheck is raised by SetItemChecked too, so without this flag these programmatic
            // changes would be echoed back to Form1.
            bool_checking = true;
            for (int i = 0; i < clbTags.Items.Count; i++)
            {
                clbTags.SetItemChecked(i, Array.IndexOf(inputed_tags, clbTags.Items[i]) >= 0);
            }
            bool_checking = false;
        }

        //タグの数に合わせて高さを変える
        public void SetWindowsHeightAuto()
        {
            // Zero tags still reserve one row; for example 3 tags with an item height of 15 give
            // 15*3+8 = 53.
            this.Height = clbTags.ItemHeight * Math.Max(clbTags.Items.Count, 1) + 8;
        }

        private void clbTags_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (bool_checking) return;
            if (e.NewValue == CheckState.Checked)
            {
                form1.TagAdd((string)clbTags.Items[e.Index]);
            }
            else
            {
                form1.TagRemove((string)clbTags.Items[e.Index]);
            }
        }

        //ほかの場所がクリックされたら閉じる
        private void tags_Deactivate(object sender, EventArgs e)
        {
            // Hidden rather than closed so the same instance can be shown again.
            this.Visible = false;
            form1.TagClosed();
        }
    }
}
