// Stands in for what Windows Forms on a Japanese Windows gives the forms and Mono's does not; compiled into each
// program by Directory.Build.targets, it runs as the program's module starts (before Main), and only under Mono:
// - The fonts the forms name (MS UI Gothic, ＭＳ Ｐゴシック ...) are not on Linux; fontconfig gave wider ones, so
//   texts overran their controls. fonts.conf beside the program names fonts of their sizes (IPA fonts, Debian's
//   fonts-ipafont-gothic), unless FONTCONFIG_FILE names another file.
// - The designers' AutoScaleBaseSize (5x12, or 7x15 on a 120 DPI machine) names Windows' Japanese UI font
//   MS UI Gothic 9pt; Mono measures its own default font instead (Microsoft Sans Serif 8.25pt, which fontconfig
//   gives as another font) and scaled every form by up to 1.28 x 1.16. Mono's scaling is turned off, so forms open
//   at the size they were designed at, as on a Japanese Windows at 96 DPI.
// - A designer sets ClientSize before Text; a form without control box has no title bar until its Text is set,
//   and Mono then takes the title bar from the client area, cutting the bottom row of controls. Windows keeps the
//   ClientSize that was set: each open form gets it back.
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Method)]
    internal sealed class ModuleInitializerAttribute : Attribute { }
}

internal static class MonoFormSize
{
    static readonly FieldInfo clientSizeSet = typeof(Form).GetField("clientsize_set", BindingFlags.NonPublic | BindingFlags.Instance);

    [System.Runtime.CompilerServices.ModuleInitializer]
    internal static void Start()
    {
        if (Type.GetType("Mono.Runtime") == null || clientSizeSet == null) return;
        string fonts = Path.Combine(Path.GetDirectoryName(typeof(MonoFormSize).Assembly.Location), "fonts.conf");
        if (Environment.GetEnvironmentVariable("FONTCONFIG_FILE") == null && File.Exists(fonts))
            Environment.SetEnvironmentVariable("FONTCONFIG_FILE", fonts);
        Environment.SetEnvironmentVariable("MONO_MWF_SCALING", "disable");
        Application.Idle += (sender, e) =>
        {
            foreach (Form form in Application.OpenForms)
            {
                Size set = (Size)clientSizeSet.GetValue(form);
                bool tool = form.FormBorderStyle == FormBorderStyle.FixedToolWindow || form.FormBorderStyle == FormBorderStyle.SizableToolWindow;
                int caption = tool ? SystemInformation.ToolWindowCaptionHeight : SystemInformation.CaptionHeight;
                if (form.WindowState == FormWindowState.Normal && set.Width == form.ClientSize.Width && set.Height - form.ClientSize.Height == caption)
                    form.ClientSize = set;
            }
        };
    }
}
