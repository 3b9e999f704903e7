using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Brimeto.Ribbon.OverRide;
using Brimeto.Ribbon.Resources;
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace OverRide.Tests
{
    /// <summary>
    /// Runs OvrModel as AbstractCommand joins it, on a small document of the Revit stand-in. Task
    /// dialogs are read from standard output, so the tests stay in this one class and run in turn.
    /// </summary>
    public class OvrModelTests : IDisposable
    {
        private readonly TextWriter consoleOut = Console.Out;
        private readonly StringWriter dialogs = new StringWriter();
        private readonly Document doc = new Document();
        private readonly View level1, threeD, section, template, rendering;
        private readonly Element coloured, halftone, plain;
        private readonly UIDocument uiDoc;
        private readonly OvrModel model = new OvrModel();

        public OvrModelTests()
        {
            Console.SetOut(dialogs);
            level1 = new View(doc, "Level 1", ViewType.FloorPlan);
            threeD = new View(doc, "3D", ViewType.ThreeD);
            section = new View(doc, "Section A", ViewType.Section);
            template = new View(doc, "Template", ViewType.FloorPlan, isTemplate: true);
            rendering = new View(doc, "Render", ViewType.Rendering);
            coloured = Wall();
            halftone = Wall();
            plain = Wall();
            Element uncategorised = new Element(doc, null);
            doc.ActiveView = level1;
            level1.SetElementOverrides(coloured.Id, new OverrideGraphicSettings { ProjectionLineColor = new Color(255, 0, 0) });
            level1.SetElementOverrides(halftone.Id, new OverrideGraphicSettings { Halftone = true });
            level1.SetElementOverrides(uncategorised.Id, new OverrideGraphicSettings { Halftone = true });
            threeD.SetElementOverrides(coloured.Id, new OverrideGraphicSettings { Transparency = 50 });
            uiDoc = new UIDocument(doc);
        }

        public void Dispose() => Console.SetOut(consoleOut);

        private Element Wall() => new Element(doc, new Category(BuiltInCategory.OST_Walls));

        private ExternalCommandData CommandData => new ExternalCommandData(new UIApplication(uiDoc));

        private Result Initialise()
        {
            string message = "";
            return model.Initialise(CommandData, ref message, null);
        }

        private Result Process(Action<UIApplication> buttonAction)
        {
            model.CurrentAction = buttonAction;
            string message = "";
            return model.Process(CommandData, ref message, null);
        }

        [Fact]
        public void ActiveViewListsItsOverriddenElementsAndThePickableViews()
        {
            Assert.Equal(Result.Succeeded, Initialise());

            Assert.Equal(SearchGroups.ActiveView, model.SelectedSearchGroup);
            Assert.Equal(new[] { coloured.Id, halftone.Id }, model.OverridenIds);
            Assert.Equal(new[] { $"Level 1 ({LocalisedTexts.ActiveView})", "3D", "Section A" }, model.Views.Select(v => v.ViewName));
            Assert.Equal(new[] { true, false, false }, model.Views.Select(v => v.IsChecked));
        }

        [Fact]
        public void CurrentSelectionOpensOnTheSelectedOverriddenElements()
        {
            uiDoc.Selection.SetElementIds(new[] { coloured.Id, plain.Id });

            Assert.Equal(Result.Succeeded, Initialise());

            Assert.Equal(SearchGroups.CurrentSelection, model.SelectedSearchGroup);
            Assert.True(model.CurrentSelectionHasElements);
            Assert.Equal(new[] { coloured.Id }, model.OverridenIds);
        }

        [Fact]
        public void AllViewsListsTheOverridesOfEveryViewAndCountsThem()
        {
            Initialise();

            model.SelectedSearchGroup = SearchGroups.AllViews;

            Assert.Equal(new[] { coloured.Id, halftone.Id, coloured.Id }, model.OverridenIds);
            Assert.Equal(new[] { 1, 0 }, model.Views.Skip(1).Select(v => v.NoOfOverrides));

            model.SelectedSearchGroup = SearchGroups.ActiveView;

            Assert.Equal(new[] { coloured.Id, halftone.Id }, model.OverridenIds);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void UnsupportedActiveViewFailsWithAWarning(bool isTemplate)
        {
            doc.ActiveView = isTemplate ? template : rendering;

            Assert.Equal(Result.Failed, Initialise());

            Assert.Contains(LocalisedTexts.Warning, dialogs.ToString());
            Assert.Contains(string.Format(LocalisedTexts.ViewTypeNotSupportedWarningText, doc.ActiveView.ViewType), dialogs.ToString());
        }

        [Fact]
        public void CheckAllFollowsTheViewsAndSetsThemAll()
        {
            Initialise();
            Assert.Null(model.IsCheckedAll);

            model.IsCheckedAll = true;
            Assert.True(model.Views.All(v => v.IsChecked));
            Assert.True(model.IsCheckedAll);

            model.IsCheckedAll = null;
            Assert.DoesNotContain(model.Views, v => v.IsChecked);
            Assert.False(model.IsCheckedAll);
        }

        [Fact]
        public void SelectSetsTheDocumentSelectionToTheListedElements()
        {
            Initialise();

            Process(uiApp => model.SelectOverriden(uiApp));

            Assert.Equal(new[] { coloured.Id, halftone.Id }, uiDoc.Selection.GetElementIds());
        }

        [Fact]
        public void CopyGivesTheCheckedViewsTheActiveViewsOverrides()
        {
            Initialise();
            model.Views[1].IsChecked = true;

            Process(uiApp => model.CopyOverrides(uiApp));

            OverrideGraphicSettings copied = threeD.GetElementOverrides(coloured.Id);
            Assert.True(copied.ProjectionLineColor.IsValid);
            Assert.Equal(0, copied.Transparency);
            Assert.True(threeD.GetElementOverrides(halftone.Id).Halftone);
            Assert.False(section.GetElementOverrides(coloured.Id).ProjectionLineColor.IsValid);
            Assert.False(section.GetElementOverrides(halftone.Id).Halftone);
            Assert.Contains(string.Format(LocalisedTexts.CopiedElementsDialog, 2, 2), dialogs.ToString());
        }

        [Fact]
        public void ClearResetsTheListedElementsInTheCheckedViews()
        {
            section.SetElementOverrides(halftone.Id, new OverrideGraphicSettings { Halftone = true });
            Initialise();
            model.Views[1].IsChecked = true;

            Process(uiApp => model.ClearOverrides(uiApp));

            Assert.False(level1.GetElementOverrides(coloured.Id).ProjectionLineColor.IsValid);
            Assert.False(level1.GetElementOverrides(halftone.Id).Halftone);
            Assert.Equal(0, threeD.GetElementOverrides(coloured.Id).Transparency);
            Assert.True(section.GetElementOverrides(halftone.Id).Halftone);
            Assert.Contains(string.Format(LocalisedTexts.ClearedElementsDialog, 2, 2), dialogs.ToString());
        }

        [Fact]
        public void ClosingWithoutAButtonChangesNothing()
        {
            Initialise();
            model.IsCheckedAll = true;

            Assert.Equal(Result.Succeeded, Process(null));

            Assert.Empty(uiDoc.Selection.GetElementIds());
            Assert.True(level1.GetElementOverrides(coloured.Id).ProjectionLineColor.IsValid);
            Assert.Equal(50, threeD.GetElementOverrides(coloured.Id).Transparency);
            Assert.Equal("", dialogs.ToString());
        }

        [Fact]
        public void EachKindOfSettingAloneCountsAsAnOverrideAndDefaultsDoNot()
        {
            OverrideGraphicSettings[] each =
            {
                new OverrideGraphicSettings { CutLineColor = new Color(0, 0, 255) },
                new OverrideGraphicSettings { SurfaceForegroundPatternId = new ElementId(99) },
                new OverrideGraphicSettings { IsCutBackgroundPatternVisible = false },
                new OverrideGraphicSettings { CutLineWeight = 3 },
                new OverrideGraphicSettings { DetailLevel = ViewDetailLevel.Fine },
                new OverrideGraphicSettings { Transparency = 20 },
                new OverrideGraphicSettings { Halftone = true },
            };
            ElementId[] overridden = each.Select(settings =>
            {
                Element wall = Wall();
                level1.SetElementOverrides(wall.Id, settings);
                return wall.Id;
            }).ToArray();
            level1.SetElementOverrides(Wall().Id, new OverrideGraphicSettings());

            Initialise();

            Assert.Equal(new[] { coloured.Id, halftone.Id }.Concat(overridden), model.OverridenIds);
        }
    }
}
