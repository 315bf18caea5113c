/*
 * Test helpers that let the xUnit tests drive the Windows Forms programs without a person at the
 * screen. Store writes a fresh XML store, points the POCKETOUTLOOK_STORE variable at it, and later
 * reads it back as the program has changed it. Ui reaches private fields and handlers by
 * reflection and pumps messages until a condition holds or 20 seconds pass. MessageBoxes answers
 * modal boxes on a timer, and Forms finds, checks and closes open forms. All of this shares one
 * environment variable, static settings and the application's form list, which is why the assembly
 * turns off parallel test runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Peldalio.Tests
{
    /// <summary>A store file the test writes, which the Outlook stand-in reads and changes.</summary>
    public static class Store
    {
        /// <summary>
        /// Each call makes a new uniquely named file and repoints the variable, so Ids, Field and
        /// the program read the newest store; earlier files stay in the temp folder. items is
        /// spliced in as raw XML, so malformed text only fails when the file is loaded later.
        /// </summary>
        public static string Write(string items)
        {
            string path = Path.Combine(Path.GetTempPath(), "store-" + Guid.NewGuid().ToString("N") + ".xml");
            File.WriteAllText(path, "<PocketOutlook>" + items + "</PocketOutlook>");
            Environment.SetEnvironmentVariable("POCKETOUTLOOK_STORE", path);
            return path;
        }

        /// <summary>
        /// The file is loaded again on every call, so it sees writes the program made since
        /// Store.Write. Ids come in document order, and an element without ItemId throws because a
        /// null attribute cannot be cast to int.
        /// </summary>
        public static List<int> Ids(string kind)
        {
            return XDocument.Load(Environment.GetEnvironmentVariable("POCKETOUTLOOK_STORE")).Root.Elements(kind)
                .Select(e => (int)e.Attribute("ItemId")).ToList();
        }

        /// <summary>
        /// Single throws when no element or more than one element of that kind has the id; a
        /// missing attribute gives null through the explicit string cast.
        /// </summary>
        public static string Field(string kind, int id, string name)
        {
            return (string)XDocument.Load(Environment.GetEnvironmentVariable("POCKETOUTLOOK_STORE")).Root.Elements(kind)
                .Single(e => (int)e.Attribute("ItemId") == id).Attribute(name);
        }
    }

    /// <summary>Reaches the forms' own handlers the way a click or key would.</summary>
    public static class Ui
    {
        /// <summary>
        /// Walks from the runtime type up to object because GetField does not return private fields
        /// declared on base classes; the most derived match wins when a name is hidden. Throws
        /// MissingMemberException when no level declares the field.
        /// </summary>
        public static object Get(object target, string name)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (f != null)
                    return f.GetValue(target);
            }
            throw new MissingMemberException(name);
        }

        /// <summary>
        /// Matches by name and parameter count only, one class level at a time (DeclaredOnly), so
        /// an overload with the same count may be picked in either order. An exception thrown
        /// inside the handler comes back wrapped in TargetInvocationException by MethodInfo.Invoke.
        /// </summary>
        public static object Call(object target, string name, params object[] args)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                MethodInfo m = t.GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length);
                if (m != null)
                    return m.Invoke(target, args);
            }
            throw new MissingMethodException(name);
        }

        /// <summary>Runs the message loop until the condition holds, as the program's timers need.</summary>
        public static void WaitFor(Func<bool> condition)
        {
            // The last check after the loop lets a condition that turned true at the deadline
            // still pass; otherwise the test fails on the assertion instead of hanging.
            DateTime end = DateTime.Now.AddSeconds(20);
            while (!condition() && DateTime.Now < end)
            {
                // DoEvents runs the Windows Forms timers and queued messages on this thread, which
                // is the only place they can fire while the test waits.
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            Assert.True(condition());
        }

        /// <summary>Shows a form and waits until its start-up timer has run.</summary>
        public static T Started<T>(T form) where T : Form
        {
            form.Show();
            // The IsDisposed check ends the wait for a form that closes itself during start-up,
            // before StartUpFinished could be read; that field must be a bool or the cast throws.
            WaitFor(() => form.IsDisposed || (bool)Get(form, "StartUpFinished"));
            return form;
        }

        public static void Click(object form, string menuItem)
        {
            // For example, "mnuDelete" calls mnuDelete_Click(form, EventArgs.Empty); the sender
            // passed is the form itself, not a menu item.
            Call(form, menuItem + "_Click", form, EventArgs.Empty);
        }
    }

    /// <summary>Answers the message boxes a job opens, and keeps their texts.</summary>
    public sealed class MessageBoxes : IDisposable
    {
        public readonly List<string> Texts = new List<string>();
        /// <summary>
        /// A Windows Forms timer, so it ticks on the UI thread only while messages are pumped, for
        /// instance inside a modal box's own loop or in Ui.WaitFor.
        /// </summary>
        private readonly Timer _timer = new Timer { Interval = 50 };

        public MessageBoxes()
        {
            _timer.Tick += delegate
            {
                // Forms are matched by type name alone, and the list is copied first because
                // closing a form removes it from OpenForms during the loop.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                {
                    Texts.Add((string)Ui.Get(f, "msgbox_text"));
                    f.Close();
                }
            };
            _timer.Start();
        }

        public void Dispose()
        {
            // Disposing stops the polling; the texts gathered so far stay readable.
            _timer.Dispose();
        }
    }

    public static class Forms
    {
        public static T Open<T>() where T : Form
        {
            // The last visible one is the most recently opened; the result is null when none of
            // that type is visible.
            return Application.OpenForms.OfType<T>().LastOrDefault(f => f.Visible);
        }

        [DllImport("libX11")]
        private static extern int XGetWindowAttributes(IntPtr display, IntPtr window, byte[] attributes);

        /// <summary>Whether the form's window can be seen on the X display; Mono's Visible flag doesn't follow it.</summary>
        public static bool OnScreen(Form form)
        {
            Assembly forms = typeof(Form).Assembly;
            IntPtr display = (IntPtr)forms.GetType("System.Windows.Forms.XplatUIX11").GetField("DisplayHandle", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            // Reads the display handle and the X window behind the form through non-public members
            // of the Mono Windows Forms assembly, so this works only under its X11 backend.
            object hwnd = forms.GetType("System.Windows.Forms.Hwnd").GetMethod("ObjectFromHandle").Invoke(null, new object[] { form.Handle });
            byte[] attributes = new byte[136];
            // map_state is at byte 92 of XWindowAttributes on 64-bit; 2 is IsViewable.
            return XGetWindowAttributes(display, (IntPtr)hwnd.GetType().GetProperty("WholeWindow").GetValue(hwnd), attributes) != 0 && attributes[92] == 2;
        }

        public static void CloseAll()
        {
            // The list is copied first because each Dispose removes the form from OpenForms.
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                f.Dispose();
        }
    }
}
