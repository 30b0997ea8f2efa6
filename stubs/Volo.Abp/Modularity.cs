// Stand-in for the ABP Framework (Volo.Abp.*), which no package registry here serves: modules and their loading.
using System.Reflection;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Modularity;

namespace Volo.Abp
{
    public static class Check
    {
        public static T NotNull<T>(T value, string parameterName) => value ?? throw new ArgumentNullException(parameterName);
    }

    public sealed class DisposeAction(Action action) : IDisposable
    {
        public void Dispose() => action();
    }
}

namespace Volo.Abp.DependencyInjection
{
    public interface ITransientDependency;
}

namespace Volo.Abp.Modularity
{
    public abstract class AbpModule
    {
        public virtual void ConfigureServices(ServiceConfigurationContext context) { }
    }

    public class DependsOnAttribute(params Type[] dependedTypes) : Attribute
    {
        public Type[] DependedTypes { get; } = dependedTypes;
    }

    public class ServiceConfigurationContext(IServiceCollection services)
    {
        public IServiceCollection Services { get; } = services;
    }
}

namespace Microsoft.Extensions.DependencyInjection
{
    public static class ServiceCollectionApplicationExtensions
    {
        /// <summary>
        /// Only ConfigureServices runs here, in dependency order. ABP also runs each module's
        /// PreConfigureServices and PostConfigureServices, and it registers classes marked with its
        /// other lifetime interfaces.
        /// </summary>
        public static IServiceCollection AddApplication<TStartupModule>(this IServiceCollection services) where TStartupModule : AbpModule
        {
            var modules = new List<Type>();
            Load(typeof(TStartupModule), modules);
            foreach (var type in modules.Select(m => m.Assembly).Distinct().SelectMany(a => a.GetTypes())
                         .Where(t => t.IsClass && !t.IsAbstract && typeof(ITransientDependency).IsAssignableFrom(t)))
            {
                foreach (var service in type.GetInterfaces().Where(i => i != typeof(ITransientDependency)).Append(type))
                    services.AddTransient(service, type);
            }
            var context = new ServiceConfigurationContext(services);
            modules.ForEach(m => ((AbpModule)Activator.CreateInstance(m)).ConfigureServices(context));
            return services;
        }

        private static void Load(Type module, List<Type> modules)
        {
            if (modules.Contains(module)) return;
            foreach (var dependency in module.GetCustomAttributes<DependsOnAttribute>().SelectMany(a => a.DependedTypes))
                Load(dependency, modules);
            modules.Add(module);
        }
    }
}
