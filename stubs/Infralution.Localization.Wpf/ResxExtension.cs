// Stand-in for Infralution.Localization.Wpf's Resx markup extension, written for this project: only
// what the window uses.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Resources;
using System.Windows;
using System.Windows.Markup;

namespace Infralution.Localization.Wpf
{
    /// <summary>
    /// Gives the string Key of the resources ResxName (for example
    /// "MyApp.MainWindowLang") in the current UI culture, and sets it again on its target whenever
    /// CultureManager.UICulture changes.
    /// </summary>
    [MarkupExtensionReturnType(typeof(object))]
    public class ResxExtension : MarkupExtension
    {
        private static readonly List<ResxExtension> activeExtensions = new List<ResxExtension>();
        private static readonly Dictionary<string, ResourceManager> resourceManagers = new Dictionary<string, ResourceManager>();

        private WeakReference target;
        private DependencyProperty targetProperty;

        static ResxExtension()
        {
            CultureManager.UICultureChanged += (sender, args) => UpdateTargets();
        }

        public string ResxName { get; set; }

        public string Key { get; set; }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            var provideValueTarget = serviceProvider.GetService(typeof(IProvideValueTarget)) as IProvideValueTarget;
            if (provideValueTarget != null
                && provideValueTarget.TargetObject is DependencyObject
                && provideValueTarget.TargetProperty is DependencyProperty)
            {
                target = new WeakReference(provideValueTarget.TargetObject);
                targetProperty = (DependencyProperty)provideValueTarget.TargetProperty;
                activeExtensions.Add(this);
            }
            return GetValue();
        }

        /// <summary>
        /// The string in the current UI culture; the resources are those of the program, loaded once
        /// for all extensions that name them.
        /// </summary>
        private string GetValue()
        {
            ResourceManager resourceManager;
            if (!resourceManagers.TryGetValue(ResxName, out resourceManager))
            {
                resourceManager = new ResourceManager(ResxName, Assembly.GetEntryAssembly());
                resourceManagers.Add(ResxName, resourceManager);
            }
            return resourceManager.GetString(Key, CultureManager.UICulture) ?? Key;
        }

        private static void UpdateTargets()
        {
            foreach (var extension in activeExtensions.ToArray())
            {
                var dependencyObject = extension.target.Target as DependencyObject;
                if (dependencyObject == null)
                    activeExtensions.Remove(extension);
                else
                    dependencyObject.SetValue(extension.targetProperty, extension.GetValue());
            }
        }
    }
}
