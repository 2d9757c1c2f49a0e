/*
 * Wires the application together with a Unity container. SetUp creates one instance of each
 * service and registers each one as the single instance for its interface. It then builds up the
 * main view, the controller and the update monitor so their injectable members receive those
 * instances. Container must be assigned before SetUp is called, because SetUp uses the field
 * directly.
 */
using Unity;
using Updater.Manager.App;
using Updater.Manager.Interfaces;
using Updater.Manager.Views;
using Updater.Utilities;

namespace Updater.Manager.Classes
{
    public static class UnityUtils
    {
        private static IUnityContainer container;

        public static IUnityContainer Container
        {
            get { return container; }
            set { container = value; }
        }

        public static void SetUp(MainView mainView)
        {
            Controller controller = new Controller();
            WinFormsPresenter winPresenter = new WinFormsPresenter(mainView);
            Model model = new Model();
            PingService pingService = new PingService();
            UpdateFileList updateFileList = new UpdateFileList(Utils.UpdatesPath);
            StatusService statusService = new StatusService();
            UpdateLog updateLog = new UpdateLog();
            UpdateMonitor updateMonitor = new UpdateMonitor();

            container.RegisterInstance<IPresenter>(winPresenter);
            container.RegisterInstance<IController>(controller);
            container.RegisterInstance<IModel>(model);
            container.RegisterInstance<IPingService>(pingService);
            container.RegisterInstance<IUpdateFileList>(updateFileList);
            container.RegisterInstance<IStatusService>(statusService);
            container.RegisterInstance<IUpdateMonitor>(updateMonitor);
            container.RegisterInstance<IUpdateLog>(updateLog);

            // BuildUp comes after all registrations so every dependency can be resolved; the
            // presenter, the model and the other services are not built up here.
            container.BuildUp(mainView);
            container.BuildUp(controller);
            container.BuildUp(updateMonitor);
        }
    }
}
