// Stand-in for Prism.Regions.RegionManager and RegionCollection (Prism.Wpf): the region manager and the
// attached properties RegionName (makes a ContentControl, Selector or ItemsControl host a region) and
// RegionManager (the manager that regions below an element register with).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace Prism.Regions
{
    public class RegionCollection : IRegionCollection
    {
        private readonly List<IRegion> regions = new List<IRegion>();
        private readonly IRegionManager owner;

        public RegionCollection(IRegionManager owner) { this.owner = owner; }

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        public IRegion this[string regionName]
        {
            get
            {
                RegionManager.UpdateRegions();
                return regions.FirstOrDefault(r => r.Name == regionName)
                    ?? throw new KeyNotFoundException("The region manager does not contain the region \"" + regionName + "\".");
            }
        }

        /// <summary>Adds the region; a region already registered under the same name is replaced.</summary>
        public void Add(IRegion region)
        {
            Remove(region.Name);
            region.RegionManager = owner;
            regions.Add(region);
            CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, region));
            RegionManager.AddRegisteredViews(region);
        }

        public bool Remove(string regionName)
        {
            IRegion region = regions.FirstOrDefault(r => r.Name == regionName);
            if (region == null) return false;
            regions.Remove(region);
            region.RegionManager = null;
            CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, region));
            return true;
        }

        public bool ContainsRegionWithName(string regionName)
        {
            RegionManager.UpdateRegions();
            return regions.Any(r => r.Name == regionName);
        }

        public IEnumerator<IRegion> GetEnumerator()
        {
            RegionManager.UpdateRegions();
            return regions.ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class RegionManager : IRegionManager
    {
        private static RegionManager defaultManager;
        private static readonly List<WeakReference> pendingHosts = new List<WeakReference>();
        private static readonly List<KeyValuePair<string, Func<object>>> registeredViews = new List<KeyValuePair<string, Func<object>>>();

        /// <summary>Creates views registered by type; the bootstrapper points it at the container.</summary>
        public static Func<Type, object> ViewFactory { get; set; } = Activator.CreateInstance;

        public RegionManager() : this(false) { }

        internal RegionManager(bool scoped)
        {
            Regions = new RegionCollection(this);
            if (!scoped && defaultManager == null) defaultManager = this;
        }

        public IRegionCollection Regions { get; }

        public IRegionManager CreateRegionManager() => new RegionManager(true);

        public IRegionManager RegisterViewWithRegion(string regionName, Type viewType)
            => RegisterViewWithRegion(regionName, () => ViewFactory(viewType));

        public IRegionManager RegisterViewWithRegion(string regionName, Func<object> getContentDelegate)
        {
            registeredViews.Add(new KeyValuePair<string, Func<object>>(regionName, getContentDelegate));
            if (Regions.ContainsRegionWithName(regionName)) Regions[regionName].Add(getContentDelegate());
            return this;
        }

        internal static void AddRegisteredViews(IRegion region)
        {
            foreach (var entry in registeredViews.Where(e => e.Key == region.Name).ToList()) region.Add(entry.Value());
        }

        public static readonly DependencyProperty RegionNameProperty = DependencyProperty.RegisterAttached(
            "RegionName", typeof(string), typeof(RegionManager), new PropertyMetadata(null, OnRegionNameChanged));

        public static void SetRegionName(DependencyObject regionTarget, string regionName) => regionTarget.SetValue(RegionNameProperty, regionName);
        public static string GetRegionName(DependencyObject regionTarget) => (string)regionTarget.GetValue(RegionNameProperty);

        public static readonly DependencyProperty RegionManagerProperty = DependencyProperty.RegisterAttached(
            "RegionManager", typeof(IRegionManager), typeof(RegionManager), new PropertyMetadata(null));

        public static void SetRegionManager(DependencyObject target, IRegionManager value) => target.SetValue(RegionManagerProperty, value);
        public static IRegionManager GetRegionManager(DependencyObject target) => (IRegionManager)target.GetValue(RegionManagerProperty);

        private static readonly DependencyProperty HostedRegionProperty = DependencyProperty.RegisterAttached(
            "HostedRegion", typeof(IRegion), typeof(RegionManager), new PropertyMetadata(null));

        private static void OnRegionNameChanged(DependencyObject host, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue == null) return;
            pendingHosts.Add(new WeakReference(host));
            if (host is FrameworkElement element)
            {
                RoutedEventHandler loaded = null;
                loaded = (s, a) => { element.Loaded -= loaded; TryRegister(element, true); };
                element.Loaded += loaded;
            }
        }

        /// <summary>Registers the regions of all hosts whose region manager can now be found.</summary>
        public static void UpdateRegions()
        {
            foreach (WeakReference reference in pendingHosts.ToList())
            {
                if (!(reference.Target is DependencyObject host)) pendingHosts.Remove(reference);
                else TryRegister(host, false);
            }
        }

        private static void TryRegister(DependencyObject host, bool loaded)
        {
            if (host.GetValue(HostedRegionProperty) != null) { pendingHosts.RemoveAll(r => r.Target == host || r.Target == null); return; }
            DependencyObject root = host;
            IRegionManager manager = null;
            for (DependencyObject node = host; node != null && manager == null; node = Parent(node))
            {
                manager = GetRegionManager(node);
                root = node;
            }
            if (manager == null && (loaded || root is Window)) manager = defaultManager;
            if (manager == null) return;
            pendingHosts.RemoveAll(r => r.Target == host || r.Target == null);
            IRegion region = CreateRegion(host);
            region.Name = GetRegionName(host);
            host.SetValue(HostedRegionProperty, region);
            manager.Regions.Add(region);
        }

        private static DependencyObject Parent(DependencyObject node)
            => LogicalTreeHelper.GetParent(node) ?? (node is Visual ? VisualTreeHelper.GetParent(node) : null);

        private static IRegion CreateRegion(DependencyObject host)
        {
            switch (host)
            {
                case ContentControl contentControl:
                {
                    var region = new Region(true);
                    region.ActiveViews.CollectionChanged += (s, e) => contentControl.Content = region.ActiveViews.FirstOrDefault();
                    return region;
                }
                case Selector selector:
                {
                    var region = new Region(true);
                    selector.ItemsSource = region.Views;
                    region.ActiveViews.CollectionChanged += (s, e) => selector.SelectedItem = region.ActiveViews.FirstOrDefault();
                    selector.SelectionChanged += (s, e) =>
                    {
                        if (e.OriginalSource == selector && selector.SelectedItem != null && region.Views.Contains(selector.SelectedItem))
                            region.Activate(selector.SelectedItem);
                    };
                    return region;
                }
                case ItemsControl itemsControl:
                {
                    var region = new Region(false);
                    itemsControl.ItemsSource = region.Views;
                    return region;
                }
                default:
                    throw new InvalidOperationException("No region adapter for " + host.GetType().FullName + ".");
            }
        }
    }
}
