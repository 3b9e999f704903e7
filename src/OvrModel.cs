using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Brimeto.AuthAPI;
using Brimeto.Ribbon.Resources;
using Brimeto.Ribbon.Utils;
using NORRALINUtils;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace Brimeto.Ribbon.OverRide
{
    /// <summary>
    /// Model holding the overridden elements and the views for the override tool
    /// </summary>
    public class OvrModel : NORRALINModel
    {
        /// <summary>
        /// The current document associated with the model.
        /// </summary>
        private Autodesk.Revit.DB.Document Doc;

        #region Properties for binding
        /// <summary>
        /// Stores the current selected search group
        /// </summary>
        private SearchGroups selectedSearchGroup = SearchGroups.ActiveView;

        /// <summary>
        /// Boolean to determine if there are selected elements
        /// </summary>
        bool currentSelectionHasElements = false;

        /// <summary>
        /// Cache of overridden ElementIds.
        /// </summary>
        Dictionary<SearchGroups, List<ElementId>> overridesCache = new Dictionary<SearchGroups, List<ElementId>>();

        /// <summary>
        /// Current view
        /// </summary>
        RvtViewModel ActiveView = null;

        /// <summary>
        /// Stores the found ElementIds based on the selected search group
        /// </summary>
        private ObservableCollection<ElementId> overridenIds = new ObservableCollection<ElementId>();

        /// <summary>
        /// Stores the views that can be picked
        /// </summary>
        private ObservableCollection<RvtViewModel> views = new ObservableCollection<RvtViewModel>();

        #endregion

        /// <summary>
        /// Set by the window's buttons before it closes; Process invokes it once, and when no
        /// button was pressed it stays null and Process does nothing.
        /// </summary>
        public Action<UIApplication> CurrentAction = null;
        public OvrModel() { }

        #region Properties for binding

        /// <summary>
        /// Property for the combo box choice
        /// </summary>
        public SearchGroups SelectedSearchGroup
        {
            get { return selectedSearchGroup; }
            set
            {
                // Returns early so that re-picking the same radio button does not rebuild the
                // result list.
                if (selectedSearchGroup == value) return;
                selectedSearchGroup = value;
                NotifyPropertyChanged(nameof(SelectedSearchGroup));

                // Cache should be updated
                UpdateSearchGroup(value);
                // OverridenIds is refilled in place, so this notification is raised for bindings
                // such as the count text as well as for the collection change.
                NotifyPropertyChanged(nameof(OverridenIds));
            }
        }

        /// <summary>
        /// Does the current selection have elements?
        /// </summary>
        public bool CurrentSelectionHasElements
        {
            get => currentSelectionHasElements;
            set
            {
                if (currentSelectionHasElements == value) return;
                currentSelectionHasElements = value;
                NotifyPropertyChanged(nameof(CurrentSelectionHasElements));
            }
        }

        /// <summary>
        /// Property for the results in the search
        /// </summary>
        public ObservableCollection<ElementId> OverridenIds
        {
            get => overridenIds;
            set
            {
                // This is a reference comparison, so assigning a new collection with the same ids
                // still replaces the list and notifies.
                if (Equals(overridenIds, value)) return;
                overridenIds = value;
                NotifyPropertyChanged(nameof(OverridenIds));
            }
        }

        /// <summary>
        /// Property for the views that can be picked
        /// </summary>
        public ObservableCollection<RvtViewModel> Views
        {
            get => views;
            private set
            {
                if (Equals(views, value)) return;
                views = value;

                // Get checkbox working
                NotifyPropertyChanged(nameof(IsCheckedAll));
                NotifyPropertyChanged(nameof(Views));
            }
        }

        /// <summary>
        /// Logic behind the check all checkbox
        /// </summary>
        public bool? IsCheckedAll
        {
            get
            {
                // Should find the checked
                int checkedCount = Views.Count(x => x.IsChecked);

                if (checkedCount == 0)
                {
                    return false;
                }
                else if (checkedCount == Views.Count())
                {
                    return true;
                }
                else return null;
            }

            set
            {
                // A click on an indeterminate box arrives here as null, and null is treated as
                // false, so that click unchecks every view.
                if (IsCheckedAll == value) return;

                bool theValue = value.GetValueOrDefault(false);

                foreach (RvtViewModel view in Views)
                {
                    view.IsChecked = theValue;
                }

                // Each view's IsChecked change already raises this through View_PropertyChanged;
                // this final call still covers the case where no view changed.
                NotifyPropertyChanged(nameof(IsCheckedAll));
            }
        }
        #endregion

        /// <summary>
        /// All views are scanned only on first request and the result is then cached for the rest
        /// of the window's life. An element overridden in several views appears once for each of
        /// those views.
        /// </summary>
        public IEnumerable<ElementId> QueryAllViews()
        {
            if (!overridesCache.ContainsKey(SearchGroups.AllViews))
            {
                // Clear the existing ones
                List<ElementId> ids = new List<ElementId>();

                foreach (RvtViewModel view in Views)
                {
                    // Update overrides
                    view.UpdateOverrides(true);
                    ids.AddRange(view.GetOverriddenInView());
                }

                overridesCache[SearchGroups.AllViews] = ids;
            }

            return overridesCache[SearchGroups.AllViews];
        }

        private IEnumerable<ElementId> FindOverriddenInSearchGroup(SearchGroups s)
        {
            switch (s)
            {
                case SearchGroups.AllViews:
                    return QueryAllViews();
                // Both of these entries are filled in Initialise. Reaching this before Initialise
                // has run would throw KeyNotFoundException.
                case SearchGroups.CurrentSelection:
                    return overridesCache[SearchGroups.CurrentSelection];
                default:
                    return overridesCache[SearchGroups.ActiveView];
            }
        }

        private void UpdateSearchGroup(SearchGroups s)
        {
            IEnumerable<ElementId> foundIds = FindOverriddenInSearchGroup(s);

            // The collection is cleared and refilled, not replaced, so the bound ItemsControl and
            // count keep the same collection instance.
            OverridenIds.Clear();

            foreach (ElementId id in foundIds)
            {
                OverridenIds.Add(id);
            }
        }

        /// <summary>
        /// Capture the change to the view checked to update the check all
        /// </summary>
        private void View_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(RvtViewModel.IsChecked))
            {
                NotifyPropertyChanged(nameof(IsCheckedAll));
            }
        }

        /// <summary>
        /// Templates and rendering views are left out. If the active view is one of those,
        /// ActiveView stays null and Initialise reports the view type as unsupported.
        /// </summary>
        private void GetAllViews(Document doc)
        {
            // Get the view elements
            List<View> viewElements = new FilteredElementCollector(doc)
                .WhereElementIsNotElementType()
                .OfCategory(BuiltInCategory.OST_Views)
                .Cast<Autodesk.Revit.DB.View>()
                .Where(x => !x.IsTemplate)
                .Where(x => x.ViewType != Autodesk.Revit.DB.ViewType.Rendering)
                .ToList();

            // Now order them, with active at the front
            viewElements = viewElements.OrderBy(x => x.Name).ToList();
            // Stays 0 when the active view is not in the list, so the Move call below does
            // nothing.
            int indexOfActive = 0;

            foreach (View view in viewElements)
            {
                RvtViewModel viewModel = new RvtViewModel(view);
                if (view.Id == doc.ActiveView.Id)
                {
                    viewModel.IsChecked = true;
                    // Only the display text is changed. The underlying view name is untouched and
                    // is not used elsewhere.
                    viewModel.ViewName += $" ({LocalisedTexts.ActiveView})";
                    ActiveView = viewModel;
                    indexOfActive = viewElements.IndexOf(view);
                }

                // Subscribing here lets a click on any single view's box refresh the tri-state
                // check-all box.
                viewModel.PropertyChanged += View_PropertyChanged;

                Views.Add(viewModel);
            }

            Views.Move(indexOfActive, 0);
        }

        public void SelectOverriden(UIApplication uiApp)
        {
            uiApp.ActiveUIDocument.Selection.SetElementIds(OverridenIds);
        }

        public void ClearOverrides(UIApplication uiApp)
        {
            Document doc = uiApp.ActiveUIDocument.Document;
            // A default OverrideGraphicSettings resets every override, so setting it clears all of
            // them.
            OverrideGraphicSettings overrides = new OverrideGraphicSettings();

            using (Transaction tx = new Transaction(doc))
            {
                tx.Start(LocalisedTexts.ClearOverridesTransactionName);

                // Each listed id is reset in every checked view, whether or not that view held an
                // override for it. The dialog reports the ids and the views separately.
                foreach (ElementId id in OverridenIds)
                {
                    foreach (RvtViewModel view in Views)
                    {
                        if (view.IsChecked)
                        {
                            view.SetElementOverrides(id, overrides);
                        }
                    }
                }

                tx.Commit();

                if (tx.HasEnded())
                {
                    Utils.Utils.ShowInfoTD(LocalisedTexts.ProcessCompleted, string.Format(LocalisedTexts.ClearedElementsDialog, OverridenIds.Count, Views.Count(x => x.IsChecked)));
                }
            }
        }

        public void CopyOverrides(UIApplication uiApp)
        {
            Document doc = uiApp.ActiveUIDocument.Document;

            using (Transaction tx = new Transaction(doc))
            {
                tx.Start(LocalisedTexts.CopyOverridesTransactionName);

                foreach (ElementId id in OverridenIds)
                {
                    // The source settings are read from the document's active view, not from
                    // whichever row is shown first in the picker.
                    OverrideGraphicSettings overrides = doc.ActiveView.GetElementOverrides(id);

                    foreach (RvtViewModel view in Views)
                    {
                        if (view.IsChecked)
                        {
                            view.SetElementOverrides(id, overrides);
                        }
                    }
                }

                // Commit is followed by the HasEnded check, so the summary dialog appears only
                // after the transaction is finished.
                tx.Commit();

                if (tx.HasEnded())
                {
                    Utils.Utils.ShowInfoTD(LocalisedTexts.ProcessCompleted, string.Format(LocalisedTexts.CopiedElementsDialog, OverridenIds.Count, Views.Count(x => x.IsChecked)));
                }
            }
        }

        /// <summary>
        /// Initialise the class and prepare for the Process function to be called
        /// </summary>
        /// <param name="commandData"></param>
        /// <param name="message"></param>
        /// <param name="elements"></param>
        /// <returns></returns>
        public override Result Initialise(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            UIApplication uiApp = commandData.Application;
            Doc = uiApp.ActiveUIDocument.Document;

            // This must run before the ActiveView check, because ActiveView is assigned only here.
            GetAllViews(Doc);

            if(ActiveView == null)
            {
                // Warning about view type
                string viewType = Doc.ActiveView.ViewType.ToString();
                string warningText = string.Format(LocalisedTexts.ViewTypeNotSupportedWarningText, viewType);
                Utils.Utils.ShowWarningTD(LocalisedTexts.Warning, warningText, LocalisedTexts.OverRideDocsLink);
                return Result.Failed;
            }

            // Cache the search groups
            // Find the ids in the active view
            overridesCache[SearchGroups.ActiveView] = new List<ElementId>();
            overridesCache[SearchGroups.ActiveView].AddRange(ActiveView.GetOverriddenInView());

            overridesCache[SearchGroups.CurrentSelection] = new List<ElementId>();
            List<ElementId> selectedIds = uiApp.ActiveUIDocument.Selection.GetElementIds().ToList();

            if(selectedIds.Count > 0)
            {
                overridesCache[SearchGroups.CurrentSelection].AddRange(ActiveView.GetOverriddenInSelection(selectedIds));
                // When something is selected on start, the tool opens on the selection results
                // instead of the active view.
                SelectedSearchGroup = SearchGroups.CurrentSelection;
                CurrentSelectionHasElements = true;
            }
            else
            {
                // SelectedSearchGroup already defaults to ActiveView, so the setter returns early
                // without filling the list. The explicit UpdateSearchGroup call below fills it.
                SelectedSearchGroup = SearchGroups.ActiveView;
                UpdateSearchGroup(SearchGroups.ActiveView);
            }

            return Result.Succeeded;
        }

        /// <summary>
        /// Perform the logic for the command
        /// </summary>
        /// <param name="commandData"></param>
        /// <param name="message"></param>
        /// <param name="elements"></param>
        /// <returns></returns>
        public override Result Process(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            UIApplication uiApp = commandData.Application;

            // Do the action indicated by the user
            CurrentAction?.Invoke(uiApp);
            return Result.Succeeded;
        }
    }
}
