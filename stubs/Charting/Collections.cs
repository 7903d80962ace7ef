// Stand-in for the Windows charting control (System.Windows.Forms.DataVisualization.Charting):
// Mono's own System.Windows.Forms.DataVisualization is not implemented (ChartAreas.Add throws
// NotImplementedException), so DAS Plus is built against this plain stand-in instead.
// This file: the element base classes and the List-based collections of the chart.

using System.Collections.ObjectModel;

namespace System.Windows.Forms.DataVisualization.Charting
{
    /// <summary>Base of every chart element. Tells its owner when it changed, so the chart repaints.</summary>
    public abstract class ChartElement
    {
        internal Action Changed;

        internal void OnChanged()
        {
            Changed?.Invoke();
        }
    }

    /// <summary>A chart element with a name (auto-named "Series1", "ChartArea1", … when added unnamed).</summary>
    public abstract class ChartNamedElement : ChartElement
    {
        public string Name { get; set; } = "";
    }

    /// <summary>A plain collection of chart elements; any change is passed on to the owner.</summary>
    public class ChartElementCollection<T> : Collection<T> where T : ChartElement
    {
        internal Action Changed;

        internal void OnChanged()
        {
            Changed?.Invoke();
        }

        protected override void InsertItem(int index, T item)
        {
            if (item == null) throw new ArgumentNullException(nameof(item));
            base.InsertItem(index, item);
            item.Changed = OnChanged;
            OnChanged();
        }

        protected override void SetItem(int index, T item)
        {
            if (item == null) throw new ArgumentNullException(nameof(item));
            base.SetItem(index, item);
            item.Changed = OnChanged;
            OnChanged();
        }

        protected override void RemoveItem(int index)
        {
            this[index].Changed = null;
            base.RemoveItem(index);
            OnChanged();
        }

        protected override void ClearItems()
        {
            foreach (T item in this) item.Changed = null;
            base.ClearItems();
            OnChanged();
        }
    }

    /// <summary>A collection of named elements, indexed by position or by name.</summary>
    public class ChartNamedElementCollection<T> : ChartElementCollection<T> where T : ChartNamedElement
    {
        private readonly string namePrefix;

        internal ChartNamedElementCollection(string namePrefix)
        {
            this.namePrefix = namePrefix;
        }

        public T this[string name]
        {
            get
            {
                foreach (T item in this)
                {
                    if (item.Name == name) return item;
                }
                throw new ArgumentException("No element named '" + name + "' in the collection.", nameof(name));
            }
        }

        protected override void InsertItem(int index, T item)
        {
            if (item != null && string.IsNullOrEmpty(item.Name))
            {
                int n = Count + 1;
                while (Contains(namePrefix + n)) n++;
                item.Name = namePrefix + n;
            }
            base.InsertItem(index, item);
        }

        private bool Contains(string name)
        {
            foreach (T item in this)
            {
                if (item.Name == name) return true;
            }
            return false;
        }
    }

    public class ChartAreaCollection : ChartNamedElementCollection<ChartArea>
    {
        internal ChartAreaCollection() : base("ChartArea") { }
    }

    public class SeriesCollection : ChartNamedElementCollection<Series>
    {
        internal SeriesCollection() : base("Series") { }
    }

    public class LegendCollection : ChartNamedElementCollection<Legend>
    {
        internal LegendCollection() : base("Legend") { }
    }

    public class AnnotationCollection : ChartNamedElementCollection<Annotation>
    {
        internal AnnotationCollection() : base("Annotation") { }
    }

    public class TitleCollection : ChartNamedElementCollection<Title>
    {
        internal TitleCollection() : base("Title") { }

        /// <summary>Adds a title showing <paramref name="text"/>, as the Windows control does.</summary>
        public Title Add(string text)
        {
            Title title = new Title(text);
            Add(title);
            return title;
        }
    }

    public class StripLinesCollection : ChartElementCollection<StripLine>
    {
        internal StripLinesCollection() { }
    }
}
