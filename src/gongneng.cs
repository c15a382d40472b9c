namespace lanbemex
{
    using DevExpress.XtraEditors;
    using System;

    public class gongneng
    {
        /// <summary>
        /// Applies the program's skin, named in data/config.ini, to the form's look-and-feel.
        /// </summary>
        public static void setfrmskin(XtraForm frm)
        {
            frm.LookAndFeel.SkinName = Win32API.INIGetStringValue(@"data/config.ini", "skin", "skinname", "");
        }
    }
}
