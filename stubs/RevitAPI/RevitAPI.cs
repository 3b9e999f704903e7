// Stand-in for Revit's RevitAPI assembly (Autodesk.Revit.DB and Autodesk.Revit.Attributes): a small
// in-memory document holding only the members that OverRide calls, so that its model runs without
// Revit. Revit is the host and is not rebuilt here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.Attributes
{
    public enum TransactionMode { Manual }

    [AttributeUsage(AttributeTargets.Class)]
    public class TransactionAttribute : Attribute
    {
        public TransactionAttribute(TransactionMode mode) { Mode = mode; }

        public TransactionMode Mode { get; }
    }
}

namespace Autodesk.Revit.DB
{
    public enum BuiltInCategory { OST_Views, OST_Walls }

    public enum ViewType { FloorPlan, ThreeD, Section, Rendering }

    public enum ViewDetailLevel { Undefined, Coarse, Medium, Fine }

    public enum TransactionStatus { Started, Committed }

    public class ElementId : IEquatable<ElementId>
    {
        public static ElementId InvalidElementId { get; } = new ElementId(-1);

        public ElementId(long value) { Value = value; }

        public long Value { get; }

        public bool Equals(ElementId other) => other is not null && other.Value == Value;
        public override bool Equals(object obj) => Equals(obj as ElementId);
        public override int GetHashCode() => Value.GetHashCode();
        public static bool operator ==(ElementId a, ElementId b) => a is null ? b is null : a.Equals(b);
        public static bool operator !=(ElementId a, ElementId b) => !(a == b);
    }

    public class ElementSet { }

    public class Category
    {
        public Category(BuiltInCategory builtInCategory) { BuiltInCategory = builtInCategory; }

        public BuiltInCategory BuiltInCategory { get; }
    }

    public class Document
    {
        internal readonly List<Element> Elements = new List<Element>();

        public View ActiveView { get; set; }

        public Element GetElement(ElementId id) => Elements.FirstOrDefault(e => e.Id == id);
    }

    public class Element
    {
        /// <summary>Creates the element in the given document, with the next free id.</summary>
        public Element(Document document, Category category)
        {
            Document = document;
            Category = category;
            Id = new ElementId(document.Elements.Count + 1);
            document.Elements.Add(this);
        }

        public ElementId Id { get; }
        public Document Document { get; }
        public Category Category { get; }
        public string Name { get; set; } = "";
    }

    public class View : Element
    {
        private readonly Dictionary<ElementId, OverrideGraphicSettings> overrides = new Dictionary<ElementId, OverrideGraphicSettings>();

        public View(Document document, string name, ViewType viewType, bool isTemplate = false)
            : base(document, new Category(BuiltInCategory.OST_Views))
        {
            Name = name;
            ViewType = viewType;
            IsTemplate = isTemplate;
        }

        public ViewType ViewType { get; }
        public bool IsTemplate { get; }

        public OverrideGraphicSettings GetElementOverrides(ElementId elementId) =>
            overrides.TryGetValue(elementId, out OverrideGraphicSettings settings) ? settings : new OverrideGraphicSettings();

        public void SetElementOverrides(ElementId elementId, OverrideGraphicSettings overrideGraphicSettings) =>
            overrides[elementId] = overrideGraphicSettings;
    }

    /// <summary>Every model element is seen in every view; views themselves are seen in none.</summary>
    public class FilteredElementCollector : IEnumerable<Element>
    {
        private IEnumerable<Element> elements;

        public FilteredElementCollector(Document document) { elements = document.Elements; }

        public FilteredElementCollector(Document document, ElementId viewId)
        {
            elements = document.Elements.Where(e => e is not View);
        }

        // The in-memory document holds no element types, so every element passes.
        public FilteredElementCollector WhereElementIsNotElementType() => this;

        public FilteredElementCollector OfCategory(BuiltInCategory category)
        {
            elements = elements.Where(e => e.Category?.BuiltInCategory == category);
            return this;
        }

        public ICollection<ElementId> ToElementIds() => elements.Select(e => e.Id).ToList();

        public IEnumerator<Element> GetEnumerator() => elements.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class Color
    {
        public static Color InvalidColorValue => new Color();

        private Color() { }

        public Color(byte red, byte green, byte blue) { IsValid = true; }

        public bool IsValid { get; }
    }

    /// <summary>Starts at the defaults: nothing overridden.</summary>
    public class OverrideGraphicSettings
    {
        public Color SurfaceForegroundPatternColor { get; set; } = Color.InvalidColorValue;
        public Color SurfaceBackgroundPatternColor { get; set; } = Color.InvalidColorValue;
        public Color CutForegroundPatternColor { get; set; } = Color.InvalidColorValue;
        public Color CutBackgroundPatternColor { get; set; } = Color.InvalidColorValue;
        public Color CutLineColor { get; set; } = Color.InvalidColorValue;
        public Color ProjectionLineColor { get; set; } = Color.InvalidColorValue;
        public ElementId SurfaceForegroundPatternId { get; set; } = ElementId.InvalidElementId;
        public ElementId SurfaceBackgroundPatternId { get; set; } = ElementId.InvalidElementId;
        public ElementId CutForegroundPatternId { get; set; } = ElementId.InvalidElementId;
        public ElementId CutBackgroundPatternId { get; set; } = ElementId.InvalidElementId;
        public ElementId CutLinePatternId { get; set; } = ElementId.InvalidElementId;
        public ElementId ProjectionLinePatternId { get; set; } = ElementId.InvalidElementId;
        public bool IsSurfaceForegroundPatternVisible { get; set; } = true;
        public bool IsSurfaceBackgroundPatternVisible { get; set; } = true;
        public bool IsCutForegroundPatternVisible { get; set; } = true;
        public bool IsCutBackgroundPatternVisible { get; set; } = true;
        public int CutLineWeight { get; set; } = -1;
        public int ProjectionLineWeight { get; set; } = -1;
        public ViewDetailLevel DetailLevel { get; set; } = ViewDetailLevel.Undefined;
        public int Transparency { get; set; }
        public bool Halftone { get; set; }
    }

    public class Transaction : IDisposable
    {
        private bool hasEnded;

        public Transaction(Document document) { }

        public TransactionStatus Start(string name) => TransactionStatus.Started;

        public TransactionStatus Commit()
        {
            hasEnded = true;
            return TransactionStatus.Committed;
        }

        public bool HasEnded() => hasEnded;

        public void Dispose() { }
    }
}
