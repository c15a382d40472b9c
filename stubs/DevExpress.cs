// Stand-in for the DevExpress WinForms controls (XtraEditors), which no registry serves here. Built on
// System.Windows.Forms with only the members the forms and gongneng call; skins are recorded, not drawn.
namespace DevExpress.LookAndFeel
{
    public class UserLookAndFeel
    {
        public string SkinName { get; set; }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum ButtonPredefines { Combo }

    public enum TextEditStyles { Standard, DisableTextEditor, HideTextEditor }

    public class EditorButton
    {
        /// <summary>
        /// kind is dropped here; DevExpress keeps it in the button's Kind property.
        /// </summary>
        public EditorButton(ButtonPredefines kind)
        {
        }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    using DevExpress.XtraEditors.Controls;
    using System.Collections.Generic;
    using System.Windows.Forms;

    public class RepositoryItem
    {
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class RepositoryItemComboBox : RepositoryItem
    {
        private ComboBox owner;

        public RepositoryItemComboBox(ComboBox owner)
        {
            this.owner = owner;
            this.Buttons = new List<EditorButton>();
        }

        public List<EditorButton> Buttons { get; private set; }

        public ComboBox.ObjectCollection Items
        {
            get { return this.owner.Items; }
        }

        /// <summary>HideTextEditor: the text can only be picked from the list.</summary>
        public TextEditStyles TextEditStyle
        {
            // DisableTextEditor still allows typing here, unlike DevExpress, which blocks it.
            set { this.owner.DropDownStyle = (value == TextEditStyles.HideTextEditor) ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown; }
        }
    }
}

namespace DevExpress.XtraEditors
{
    using DevExpress.LookAndFeel;
    using DevExpress.XtraEditors.Repository;
    using System.Windows.Forms;

    public class XtraForm : Form
    {
        public XtraForm()
        {
            this.LookAndFeel = new UserLookAndFeel();
        }

        public UserLookAndFeel LookAndFeel { get; private set; }
    }

    public class SimpleButton : Button
    {
    }

    public class LabelControl : Label
    {
    }

    public class TextEdit : TextBox
    {
        public TextEdit()
        {
            this.Properties = new RepositoryItem();
        }

        public RepositoryItem Properties { get; private set; }
    }

    public class ComboBoxEdit : ComboBox
    {
        public ComboBoxEdit()
        {
            this.Properties = new RepositoryItemComboBox(this);
        }

        public RepositoryItemComboBox Properties { get; private set; }
    }
}
