/*
 * Builds the Autofac container and lets other code look up services and view models from it.
 * RegisterDependencies must run before either Resolve method, because both read the static
 * container it stores. The HTTP client and every service are registered with SingleInstance, so
 * all resolvers share one object each. View models are registered without it, so each resolve
 * creates a new one.
 */
using Autofac;
using Autofac.Core;
using Patriot.Constants;
using Patriot.Services;
using Patriot.Services.Network;
using Patriot.ViewModels;

namespace Patriot.Containers
{
    public class AppContainer
    {
        private static IContainer _container;

        public static void RegisterDependencies()
        {
            var builder = new ContainerBuilder();

            // The base address comes from Endpoints.ApiUrl, so PATRIOT_API_URL must already be set
            // in the environment when Endpoints is first read for it to take effect.
            builder.Register(x => new PatriotHttpClient(Endpoints.ApiUrl, null)).AsSelf().SingleInstance();
            builder.RegisterType<AccountHttpService>().AsSelf().SingleInstance();
            builder.RegisterType<EventHttpService>().AsSelf().SingleInstance();
            builder.RegisterType<MiscHttpService>().AsSelf().SingleInstance();
            builder.RegisterType<UnitHttpService>().AsSelf().SingleInstance();

            builder.RegisterType<DialogService>().AsSelf().SingleInstance();
            builder.RegisterType<AuthService>().As<IAuthService>().SingleInstance();
            builder.RegisterType<VehicleRepository>().AsSelf().SingleInstance();
            builder.RegisterType<ContactRepository>().AsSelf().SingleInstance();
            builder.RegisterType<LocationService>().AsSelf().SingleInstance();

            builder.RegisterType<AdvancedFunctionsViewModel>().AsSelf();
            builder.RegisterType<AddUnitViewModel>().AsSelf();
            builder.RegisterType<DeviceSettingsViewModel>().AsSelf();
            builder.RegisterType<HomeViewModel>().AsSelf();
            builder.RegisterType<MapViewModel>().AsSelf();
            builder.RegisterType<PersonalSettingsViewModel>().AsSelf();
            builder.RegisterType<StatusViewModel>().AsSelf();
            builder.RegisterType<TimelineViewModel>().AsSelf();
            builder.RegisterType<VirtualGarageSettingsViewModel>().AsSelf();
            builder.RegisterType<ZoneSettingsViewModel>().AsSelf();

            // Calling RegisterDependencies again replaces the stored container, so singletons
            // resolved from the old container are not shared with those from the new one.
            _container = builder.Build();
        }

        public static object Resolve(System.Type type)
        {
            // Fails with a null reference if RegisterDependencies has not run, and Autofac throws
            // if the type was never registered.
            return _container.Resolve(type);
        }

        public static T Resolve<T>()
        {
            return _container.Resolve<T>();
        }
    }
}
