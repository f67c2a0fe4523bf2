using System;
using System.Reflection;
using FairyGUI;

namespace EducationUI
{
    public class EducationUIBinder
    {
        /// <summary>
        /// Registers every class of this package (each EducationUI class with a URL constant).
        /// </summary>
        public static void BindAll()
        {
            foreach (Type type in typeof(EducationUIBinder).Assembly.GetTypes())
            {
                FieldInfo url = type.Namespace == "EducationUI" ? type.GetField("URL", BindingFlags.Public | BindingFlags.Static) : null;
                if (url != null && url.IsLiteral)
                {
                    UIObjectFactory.SetPackageItemExtension((string)url.GetValue(null), type);
                }
            }
        }
    }
}
