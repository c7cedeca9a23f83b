/*
 * Builds a Unity container, registers the application context and one shared instance of each
 * service type, then makes the CommonServiceLocator answer its requests from that container.
 * Registration runs as an ordered list of named steps. Before each step runs, the caller's
 * progress callback gets the step's name, its one-based number and the step count, so the progress
 * shown counts steps started, not steps finished. The locator step comes last, so lookups through
 * the locator reach this container only once every registration is in place. The nested locator
 * class passes each request for one instance or for all instances straight to the container.
 */
using System;
using System.Collections.Generic;
using CommonServiceLocator;
using JaldeMex.Automation.SoMachineBasic.Business;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Helpers;
using JaldeMex.Automation.SoMachineBasic.Business.Services;
using JaldeMex.Automation.SoMachineBasic.Business.Services.DragAndDrop;
using JaldeMex.Automation.SoMachineBasic.Catalog.ServicesCatalog;
using JaldeMex.Automation.SoMachineBasic.CodeGeneratorService;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Services.ProductVersionProviderService;
using JaldeMex.CustomerSoftware.IdqsFoundations.Undo;
using Unity;

namespace JaldeMex.Automation.SoMachineBasic.MainApplication.Main
{
    /// <summary>
    /// Registers the services the program resolves through the service locator, in a Unity container.
    /// </summary>
    public static class ApplicationServices
    {
        /// <summary>
        /// The callback runs synchronously, once per step. If a step throws, the steps after it
        /// never run, and the locator stays unset.
        /// </summary>
        public static void Register(App.ReportProgressionDelegate reportProgression)
        {
            var container = new UnityContainer();
            // List order is run order. Each lambda captures the container, so nothing is
            // registered until the loop below calls it. With the ten steps here, the first report
            // is ("Context", 1, 10) and the last is ("Service locator", 10, 10). Adding a step
            // raises the reported total with no other change.
            var steps = new List<KeyValuePair<string, Action>>
            {
                Step("Context", () => container.RegisterInstance<ISoMachineBasicContext>(SoMachineBasicContext.Instance)),
                Step("Catalogue", () => container.RegisterSingleton<ICatalogueService, CatalogueService>()),
                Step("Program workspace", () => container.RegisterSingleton<IProgramWorkspaceController, ProgramWorkspaceController>()),
                Step("Undo", () => container.RegisterSingleton<IUndoManager, UndoManager>()),
                Step("Drag and drop", () => container.RegisterSingleton<IDragAndDropService, DragAndDropService>()),
                Step("Code generator", () => container.RegisterSingleton<IAsyncCodeGeneratorService, AsyncCodeGeneratorService>()),
                Step("Activation", () => container.RegisterSingleton<IApplicationActivationService, ApplicationActivationService>()),
                Step("Project state", () => container.RegisterSingleton<IProjectDirtyService, ProjectDirtyService>()),
                Step("Product version", () => container.RegisterSingleton<IProductVersionProvider, ProductVersionProvider>()),
                Step("Service locator", () => ServiceLocator.SetLocatorProvider(() => new UnityServiceLocator(container)))
            };
            for (var i = 0; i < steps.Count; i++)
            {
                // Reporting comes before the work, so the text shown names the step now running.
                reportProgression(steps[i].Key, i + 1, steps.Count);
                steps[i].Value();
            }
        }

        /// <summary>
        /// Pairs a progress label with its registration action, keeping the list above compact.
        /// </summary>
        private static KeyValuePair<string, Action> Step(string name, Action action)
        {
            return new KeyValuePair<string, Action>(name, action);
        }

        /// <summary>
        /// Answers the service locator's requests from the container.
        /// </summary>
        private sealed class UnityServiceLocator : ServiceLocatorImplBase
        {
            /// <summary>
            /// This is the same container that was filled by the earlier steps. It is captured when
            /// the locator provider is set.
            /// </summary>
            private readonly IUnityContainer _container;

            public UnityServiceLocator(IUnityContainer container)
            {
                _container = container;
            }

            protected override object DoGetInstance(Type serviceType, string key)
            {
                // A null key resolves the unnamed registration, which is what every step above
                // makes. RegisterSingleton services are built on their first resolve and then
                // shared. Errors raised here reach callers wrapped by ServiceLocatorImplBase as
                // ActivationException.
                return _container.Resolve(serviceType, key);
            }

            protected override IEnumerable<object> DoGetAllInstances(Type serviceType)
            {
                return _container.ResolveAll(serviceType);
            }
        }
    }
}
