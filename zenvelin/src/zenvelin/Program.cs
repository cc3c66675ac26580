using System;
using System.Linq;
using System.Windows.Forms;

namespace zenvelin
{
    public static class Program
    {
        /// <summary>
        /// The main window; the screens are shown in its left panel.
        /// </summary>
        public static MainForm MainForm { get; private set; }

        /// <summary>
        /// The updater restarts the program with the argument "auto".
        /// </summary>
        [STAThread]
        public static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            RuleAutoUpdate.Start();
            Application.Run(CreateMainForm());
        }

        public static MainForm CreateMainForm()
        {
            MainForm = new MainForm();
            return MainForm;
        }

        /// <summary>
        /// Shows form in the left panel of the main window in place of the screen there, which is
        /// closed.
        /// </summary>
        public static void AddLeftMainControl(Form form)
        {
            Panel panel = MainForm.LeftMainSplitterPanel;
            if (panel.InvokeRequired)
            {
                panel.Invoke(new Action(() => AddLeftMainControl(form)));
                return;
            }
            foreach (Form old in panel.Controls.OfType<Form>().ToArray())
            {
                old.Close();
                panel.Controls.Remove(old);
            }
            form.TopLevel = false;
            form.FormBorderStyle = FormBorderStyle.None;
            form.Dock = DockStyle.Fill;
            panel.Controls.Add(form);
            form.Show();
        }

        /// <summary>
        /// Shows form modally over the main window, and disposes it once it is closed: a closed
        /// dialog is only hidden.
        /// </summary>
        public static void OpenDialog(Form form)
        {
            if (MainForm != null && MainForm.InvokeRequired)
            {
                MainForm.Invoke(new Action(() => OpenDialog(form)));
                return;
            }
            form.StartPosition = FormStartPosition.CenterParent;
            form.ShowDialog(MainForm);
            form.Dispose();
        }
    }
}
