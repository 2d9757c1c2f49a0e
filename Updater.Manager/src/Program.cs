/*
 * Starts the manager: it sets WinForms text and style defaults, creates a Unity container and
 * stores it in UnityUtils before SetUp receives the main view, then runs the message loop on that
 * view.
 */
namespace Updater.Manager
{
    using System;
    using System.Windows.Forms;

    using global::Updater.Manager.Classes;
    using global::Updater.Manager.Views;

    using Unity;

    internal static class Program
    {
        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            IUnityContainer container = new UnityContainer();
            var mainView = new MainView();
            UnityUtils.Container = container;
            UnityUtils.SetUp(mainView);
            Application.Run(mainView);
        }
    }
}
