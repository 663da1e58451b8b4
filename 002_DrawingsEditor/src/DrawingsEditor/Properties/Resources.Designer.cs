namespace DrawingsEditor.Properties {
    using System;

    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        internal Resources() {
        }

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("DrawingsEditor.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static System.Drawing.Bitmap ToBottom {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("ToBottom")));
            }
        }

        internal static System.Drawing.Bitmap Downward {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Downward")));
            }
        }

        internal static System.Drawing.Bitmap Upward {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Upward")));
            }
        }

        internal static System.Drawing.Bitmap ToTop {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("ToTop")));
            }
        }

        internal static System.Drawing.Bitmap deleteImg {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("deleteImg")));
            }
        }

        internal static System.Drawing.Bitmap addImg {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("addImg")));
            }
        }

        internal static string Msg {
            get {
                return ResourceManager.GetString("Msg");
            }
        }

        internal static string TEMP {
            get {
                return ResourceManager.GetString("TEMP");
            }
        }
    }
}
