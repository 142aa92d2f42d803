// Stand-in for Prism.Regions.Region (Prism.Wpf): a named list of views with the active ones.
// singleActive: a ContentControl host (activating one view deactivates the others; the first view
// added to an empty region becomes active); otherwise every added view is active (ItemsControl host).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace Prism.Regions
{
    /// <summary>Enumerating through IViewsCollection walks a copy, so callers may remove views while looping.</summary>
    public class ViewsCollection : ObservableCollection<object>, IViewsCollection, IEnumerable<object>
    {
        IEnumerator<object> IEnumerable<object>.GetEnumerator() => this.ToList().GetEnumerator();
    }

    public class Region : IRegion
    {
        private readonly ViewsCollection views = new ViewsCollection();
        private readonly ViewsCollection activeViews = new ViewsCollection();
        private readonly Dictionary<object, string> names = new Dictionary<object, string>();
        private readonly bool singleActive;

        public Region() : this(false) { }
        public Region(bool singleActive) { this.singleActive = singleActive; }

        public string Name { get; set; }
        public IViewsCollection Views => views;
        public IViewsCollection ActiveViews => activeViews;
        public IRegionManager RegionManager { get; set; }

        public IRegionManager Add(object view) => Add(view, null, false);
        public IRegionManager Add(object view, string viewName) => Add(view, viewName, false);

        public virtual IRegionManager Add(object view, string viewName, bool createRegionManagerScope)
        {
            if (view == null) throw new ArgumentNullException(nameof(view));
            if (views.Contains(view)) throw new InvalidOperationException("The view is already in region " + Name + ".");
            if (viewName != null && GetView(viewName) != null)
                throw new InvalidOperationException("Region " + Name + " already holds a view named " + viewName + ".");
            IRegionManager manager = createRegionManagerScope ? RegionManager?.CreateRegionManager() ?? new RegionManager(true) : RegionManager;
            if (view is DependencyObject d && manager != null) Regions.RegionManager.SetRegionManager(d, manager); // as Prism: regions inside the view find their manager before it is shown
            if (viewName != null) names[view] = viewName;
            views.Add(view);
            if (!singleActive || activeViews.Count == 0) Activate(view);
            return manager;
        }

        public virtual void Remove(object view)
        {
            if (!views.Contains(view)) throw new ArgumentException("The view is not in region " + Name + ".", nameof(view));
            Deactivate(view);
            views.Remove(view);
            names.Remove(view);
        }

        public virtual void Activate(object view)
        {
            if (!views.Contains(view)) throw new ArgumentException("The view is not in region " + Name + ".", nameof(view));
            if (activeViews.Contains(view)) return;
            if (singleActive) foreach (object other in activeViews.ToList()) activeViews.Remove(other);
            activeViews.Add(view);
        }

        public virtual void Deactivate(object view)
        {
            activeViews.Remove(view);
        }

        public object GetView(string viewName)
        {
            if (viewName == null) return null;
            return names.Where(p => p.Value == viewName).Select(p => p.Key).FirstOrDefault();
        }
    }
}
