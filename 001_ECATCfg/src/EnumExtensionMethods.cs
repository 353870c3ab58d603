/*
 * Lets an ECATOnlineResult value report the text of the Description attribute on its enum member,
 * falling back to the value's name when no such attribute is found.
 */
using System.ComponentModel;
using System.Reflection;

namespace ECATCfg
{
    static class EnumExtensionMethods
    {
        public static string GetDescription(this ECATOnlineResult en)
        {
            var memInfo = en.GetType().GetMember(en.ToString());
            if (memInfo != null && memInfo.Length > 0)
            {
                var attr = memInfo[0].GetCustomAttributes(typeof(DescriptionAttribute), false);
                if (attr != null && attr.Length > 0)
                    return ((DescriptionAttribute)attr[0]).Description;
            }

            // This is also reached when the value matches no named member. In that case GetMember
            // finds nothing and ToString gives the number.
            return en.ToString();
        }
    }
}
