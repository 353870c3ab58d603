/*
 * Looks up the DescriptionAttribute text on the enum field that matches an ECATDictObjectFlags
 * value, using reflection, and returns the value's name when there is no such attribute.
 */
namespace ECATCfgGUI
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Media;
    using Microsoft.Win32;
    using WF=System.Windows.Forms;
    using SD=System.Drawing;
    using MD=System.Windows.Media;
    using ECATCfg;



    // returns the description attribute of an ECATDictObjectFlags enum value,
    // or the value's name when it has none
    static class EnumExtensionMethods
    {
        public static string GetDescription(this ECATDictObjectFlags en)
        {
            // A value that is not a single named member has a ToString result that matches no
            // field, so GetMember returns an empty array and the method falls through to return
            // the name.
            System.Reflection.MemberInfo[] memInfo = en.GetType().GetMember(en.ToString());
            if (memInfo != null && memInfo.Length != 0)
            {
                object[] attrs = memInfo[0].GetCustomAttributes(typeof(System.ComponentModel.DescriptionAttribute), false);
                if (attrs != null && attrs.Length != 0)
                    return ((System.ComponentModel.DescriptionAttribute)attrs[0]).Description;
            }

            return en.ToString();

        }
    }   
}
