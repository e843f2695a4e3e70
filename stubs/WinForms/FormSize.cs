// Stands in for what Windows Forms on a Japanese Windows gives the forms and Mono's does not; compiled into each
// program (and the tests) by Directory.Build.targets, it runs as the module starts (before Main), once in a process
// and only under Mono:
// - The fonts the forms name (MS UI Gothic, ＭＳ Ｐゴシック ...) are not on Linux; fontconfig gave wider and taller
//   ones, so texts overran their controls, and a label whose line no longer fits its height was not drawn at all
//   (Mono draws labels line by line, whole lines only). fonts.conf beside the program names fonts of their sizes
//   (IPA fonts, Debian's fonts-ipafont-gothic), unless FONTCONFIG_FILE names another file.
// - The designers' AutoScaleBaseSize (5x12; 7x15 for screens made on a 120 DPI machine, which open maximized) is
//   Windows' Japanese UI font MS UI Gothic 9pt; Mono measures its own default font instead (Microsoft Sans Serif
//   8.25pt, which fontconfig gives as another font) and scaled every form by up to 1.28 x 1.16. Mono's scaling is
//   turned off, so forms open at the size they were designed at, as on a Japanese Windows at 96 DPI.
// - A designer sets ClientSize before Text; a form without control box has no title bar until its Text is set,
//   and Mono then takes the title bar (and a wider frame) from the client area, cutting the bottom row of controls.
//   Windows keeps the ClientSize that was set: each open form gets it back.
// - A form at the default place that would lie past the screen is moved onto it, as Windows places it (the
//   programs maximize their large screens, which Mono leaves to a window manager, and none maximizes a fixed-size
//   window).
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
    static readonly System.Runtime.CompilerServices.ConditionalWeakTable<Form, object> placed = new System.Runtime.CompilerServices.ConditionalWeakTable<Form, object>();

    [System.Runtime.CompilerServices.ModuleInitializer]
    internal static void Start()
    {
        if (Type.GetType("Mono.Runtime") == null || clientSizeSet == null || AppDomain.CurrentDomain.GetData("MonoFormSize") != null) return;
        AppDomain.CurrentDomain.SetData("MonoFormSize", true);
        string fonts = Path.Combine(Path.GetDirectoryName(typeof(MonoFormSize).Assembly.Location), "fonts.conf");
        if (Environment.GetEnvironmentVariable("FONTCONFIG_FILE") == null && File.Exists(fonts))
            Environment.SetEnvironmentVariable("FONTCONFIG_FILE", fonts);
        Environment.SetEnvironmentVariable("MONO_MWF_SCALING", "disable");
        Application.Idle += (sender, e) =>
        {
            // A form without control box whose border style was set (its size then worked out again): the height was
            // worked out with a frame but no title bar, and the form has one now; the width too, unless the program has
            // changed it since. The controls stay where they were put (anchored ones took their
            // distances from the smaller client area) and docked ones fill the client area given back.
            foreach (Form form in Application.OpenForms)
            {
                Size set = (Size)clientSizeSet.GetValue(form);
                int frame = form.Height - set.Height;
                if (form.ControlBox || form.FormBorderStyle == FormBorderStyle.Sizable || form.WindowState != FormWindowState.Normal
                    || frame < 0 || frame >= SystemInformation.CaptionHeight || form.ClientSize.Height >= set.Height)
                    continue;
                form.SuspendLayout();
                form.ClientSize = new Size(form.Width - set.Width == frame ? set.Width : form.ClientSize.Width, set.Height);
                foreach (Control c in form.Controls) form.LayoutEngine.InitLayout(c, BoundsSpecified.All);
                form.ResumeLayout();
            }
            // A form at the default place, seen the first time: Windows puts it where it lies on the screen (a form too
            // large for it at the top left); Mono's next place lies further down and right each time, past the screen.
            foreach (Form form in Application.OpenForms)
            {
                object seen;
                if (!form.Visible || placed.TryGetValue(form, out seen)) continue;
                placed.Add(form, null);
                Rectangle area = Screen.FromControl(form).WorkingArea;
                if (form.StartPosition == FormStartPosition.WindowsDefaultLocation && form.WindowState == FormWindowState.Normal && !area.Contains(form.Bounds))
                    form.Location = new Point(Math.Max(area.Left, Math.Min(form.Left, area.Right - form.Width)), Math.Max(area.Top, Math.Min(form.Top, area.Bottom - form.Height)));
            }
        };
    }
}
