using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Brimeto.Ribbon.OverRide
{
    /// <summary>
    /// Represents a Revit View to display in the ViewPicker user control. Also holds the number of overrides 
    /// found in the view.
    /// </summary>
    public class RvtViewModel : INotifyPropertyChanged
    {
        private View View;

        #region Bindings

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// No. of overridden elements. Stored for binding updates
        /// </summary>
        int noOfOverrides = 0;

        /// <summary>
        /// No. of overridden elements
        /// </summary>
        public int NoOfOverrides
        {
            get => noOfOverrides;
            private set
            {
                if (noOfOverrides == value) return;
                noOfOverrides = value;
                // All three bindings depend on the count, so each one is refreshed together.
                NotifyPropertyChanged(nameof(NoOfOverridesForWPF));
                NotifyPropertyChanged(nameof(HasOverridenElements));
                NotifyPropertyChanged(nameof(NoOfOverrides));
            }
        }

        /// <summary>
        /// The string representation of the number of overrides (with "" for 0)
        /// </summary>
        public string NoOfOverridesForWPF
        {
            get
            {
                // A count of 0 shows as an empty string, so views with no overrides display no
                // badge.
                return NoOfOverrides == 0 ? "" : NoOfOverrides.ToString();
            }
        }

        /// <summary>
        /// With showOverrides false the badge is reset to 0. This counts all elements, including
        /// those without a category, so it can differ from GetOverriddenInView.
        /// </summary>
        public void UpdateOverrides(bool showOverrides = false)
        {
            if (!showOverrides)
            {
                NoOfOverrides = 0;
            }
            else
            {
                // Find all the items
                ICollection<ElementId> ids = new FilteredElementCollector(View.Document, View.Id)
                .WhereElementIsNotElementType()
                .ToElementIds();

                int count = 0;

                foreach (ElementId id in ids)
                {
                    // Check for overrides
                    if (HasOverrides(View, id)) count++;
                }

                NoOfOverrides = count;
            }

            // These run even when the setter skipped because the value did not change, so bindings
            // refresh every time.
            NotifyPropertyChanged(nameof(NoOfOverrides));
            NotifyPropertyChanged(nameof(NoOfOverridesForWPF));
            NotifyPropertyChanged(nameof(HasOverridenElements));
        }

        /// <summary>
        /// Binding for the view name
        /// </summary>
        string viewName = "";

        /// <summary>
        /// The name of the view
        /// </summary>
        public string ViewName
        {
            get => viewName;
            set
            {
                if (string.Equals(viewName, value, StringComparison.Ordinal)) return;
                viewName = value;
                NotifyPropertyChanged(nameof(ViewName));
            }
        }

        /// <summary>
        /// Binding for the check box
        /// </summary>
        bool isChecked = false;

        /// <summary>
        /// Has this RvtView is checked?
        /// </summary>
        public bool IsChecked
        {
            get { return isChecked; }
            set
            {
                if (isChecked == value) return;
                isChecked = value;
                NotifyPropertyChanged(nameof(IsChecked));
            }
        }

        /// <summary>
        /// Are there overriden elements in this view?
        /// </summary>
        public bool HasOverridenElements
        {
            get
            {
                return NoOfOverrides != 0;
            }
        }

        private void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
        public RvtViewModel(View view)
        {
            ViewName = view.Name;
            View = view;
        }

        /// <summary>
        /// Helper method to set the element overrides for a given View
        /// </summary>
        /// <param name="id"> Id of the element</param>
        /// <param name="ogs">overrides to be set</param>
        public void SetElementOverrides(ElementId id, OverrideGraphicSettings ogs)
        {
            View.SetElementOverrides(id, ogs);
        }

        /// <summary>
        /// Gets all the element ids in a view
        /// </summary>
        /// <returns></returns>
        internal List<ElementId> GetAllIds()
        {
            Document doc = View.Document;
            List<ElementId> ids = new FilteredElementCollector(doc, View.Id)
                .WhereElementIsNotElementType()
                .ToElementIds()
                .ToList();

            // Removes elements with no category, which cannot be set visually per view here.
            ids.RemoveAll(i => doc.GetElement(i).Category == null);
            return ids;
        }

        /// <summary>
        /// Gets all the visible elements which have an override
        /// </summary>
        /// <returns></returns>
        internal IEnumerable<ElementId> GetOverriddenInView()
        {
            List<ElementId> foundIds = new List<ElementId>();
            // Get all the visible elements
            foreach (ElementId id in GetAllIds())
            {
                if (HasOverrides(View, id))
                {
                    foundIds.Add(id);
                }
            }

            return foundIds;
        }

        /// <summary>
        /// Only the given ids are checked, and only against this view. Selected ids that have no
        /// override in this view are left out.
        /// </summary>
        internal IEnumerable<ElementId> GetOverriddenInSelection(List<ElementId> selection)
        {
            List<ElementId> foundIds = new List<ElementId>();
            foreach (ElementId id in selection)
            {
                // Check for overrides
                if (HasOverrides(View, id))
                {
                    foundIds.Add(id);
                }
            }

            return foundIds;
        }

        /// <summary>
        /// Helper method to determine if an element has overrides in the OverRide tool
        /// </summary>
        /// <returns></returns>
        private bool HasOverrides(View view, ElementId id)
        {
            // An element counts as overridden when any setting differs from the default
            // OverrideGraphicSettings values: invalid colours, invalid pattern ids, visible
            // patterns, line weight -1, undefined detail level and 0 transparency. Halftone also
            // counts on its own.
            OverrideGraphicSettings graphicsSettings = view.GetElementOverrides(id);

            if (!(   !graphicsSettings.SurfaceForegroundPatternColor.IsValid
                && !graphicsSettings.SurfaceBackgroundPatternColor.IsValid
                && !graphicsSettings.CutBackgroundPatternColor.IsValid
                && !graphicsSettings.CutForegroundPatternColor.IsValid
                && !graphicsSettings.CutLineColor.IsValid
                && !graphicsSettings.ProjectionLineColor.IsValid
                && graphicsSettings.CutBackgroundPatternId == ElementId.InvalidElementId
                && graphicsSettings.CutForegroundPatternId == ElementId.InvalidElementId
                && graphicsSettings.CutLinePatternId == ElementId.InvalidElementId
                && graphicsSettings.ProjectionLinePatternId == ElementId.InvalidElementId
                && graphicsSettings.SurfaceBackgroundPatternId == ElementId.InvalidElementId
                && graphicsSettings.SurfaceForegroundPatternId == ElementId.InvalidElementId
                && graphicsSettings.IsCutBackgroundPatternVisible
                && graphicsSettings.IsCutForegroundPatternVisible
                && graphicsSettings.IsSurfaceBackgroundPatternVisible
                && graphicsSettings.IsSurfaceForegroundPatternVisible
                && graphicsSettings.CutLineWeight == -1
                && graphicsSettings.ProjectionLineWeight == -1
                && graphicsSettings.DetailLevel == ViewDetailLevel.Undefined
                && graphicsSettings.Transparency == 0)
                || graphicsSettings.Halftone)
            {
                // At least one of the graphic overrides not defaulted or halftone has been set
                return true;
            }
            else
            {
                // The override graphics settings are set to default and halftone is not set
                return false;
            }
        }
    }
}
