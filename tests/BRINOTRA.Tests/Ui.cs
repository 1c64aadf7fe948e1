using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace BRINOTRA.Tests
{
    /// <summary>
    /// Drives a form as the program does: shown, keys raised through its KeyUp event, its own
    /// private controls and handlers reached by reflection, and modal boxes closed once shown.
    /// </summary>
    static class Ui
    {
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        public static T Show<T>(T form) where T : Form
        {
            form.Show();
            Application.DoEvents();
            return form;
        }

        public static T Get<T>(object owner, string field)
        {
            FieldInfo info = null;
            for (Type type = owner.GetType(); info == null; type = type.BaseType)
                info = type.GetField(field, Private);
            return (T)info.GetValue(owner);
        }

        public static string Text(Form form, string control)
        {
            return Get<Control>(form, control).Text;
        }

        public static void Type(Form form, string control, string text)
        {
            Get<Control>(form, control).Text = text;
        }

        /// <summary>Calls the form's own handler; no modal box may open.</summary>
        public static void Call(Form form, string method)
        {
            Assert.Empty(Answering(() => form.GetType().GetMethod(method, Private).Invoke(form, null)));
        }

        /// <summary>Raises the key on the form's KeyUp event; no modal box may open.</summary>
        public static void Press(Form form, Keys key)
        {
            Assert.Empty(Answering(form, key));
        }

        /// <summary>Raises the key and returns the modal forms it opened, closed.</summary>
        public static List<string> Answering(Form form, Keys key)
        {
            return Answering(() => typeof(Control).GetMethod("OnKeyUp", Private).Invoke(form, new object[] { new KeyEventArgs(key) }));
        }

        /// <summary>
        /// Runs the action and closes each modal form it opens (message boxes, menus, dialogs),
        /// returning what each showed: its caption and its texts.
        /// </summary>
        private static List<string> Answering(Action action)
        {
            List<string> shown = new List<string>();
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += delegate
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList())
                {
                    shown.Add(box.GetType().Name + ":" + box.Text + ":" + string.Join(",", box.GetType()
                        .GetFields(Private).Where(f => f.FieldType == typeof(string)).Select(f => f.GetValue(box))));
                    box.Close();
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Dispose();
            }
            return shown;
        }
    }
}
