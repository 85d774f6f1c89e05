// Stand-in for FairyGUI: GObject and its kinds (GComponent, GButton, GImage, GTextField, GLoader, GList, GProgressBar, GGroup).
using System.Collections.Generic;
using UnityEngine;

namespace FairyGUI
{
    public enum RelationType
    {
        Size
    }

    public class GObject
    {
        public string name = string.Empty;
        public bool visible = true;
        public float x;
        public float y;
        public Vector2 scale = new Vector2(1, 1);
        float _width;
        float _height;
        EventListener _onClick;
        EventListener _onTouchBegin;
        EventListener _onTouchEnd;
        // Objects whose size follows this one's (RelationType.Size).
        readonly List<GObject> _sizeFollowers = new List<GObject>();
        internal bool disposed;

        public GComponent parent { get; internal set; }

        public GGroup group;

        /// <summary>
        /// Displayed: visible, its group (if any) displayed, and its parent on the stage (GRoot is).
        /// </summary>
        public bool onStage
        {
            get { return this is GRoot || visible && (group == null || group.onStage) && parent != null && parent.onStage; }
        }

        public float width
        {
            get { return _width; }
            set { SetSize(value, _height); }
        }

        public float height
        {
            get { return _height; }
            set { SetSize(_width, value); }
        }

        public void SetXY(float xv, float yv)
        {
            x = xv;
            y = yv;
        }

        public void SetSize(float wv, float hv)
        {
            float dw = wv - _width, dh = hv - _height;
            _width = wv;
            _height = hv;
            _sizeFollowers.RemoveAll(f => f.disposed);
            foreach (GObject follower in _sizeFollowers)
                follower.SetSize(follower._width + dw, follower._height + dh);
        }

        /// <summary>
        /// The relation type is ignored: this stub only makes this object grow and shrink by the
        /// same amounts as target, whereas FairyGUI's relations cover many more kinds of tie.
        /// </summary>
        public void AddRelation(GObject target, RelationType relationType)
        {
            target._sizeFollowers.Add(this);
        }

        public virtual string text
        {
            get { return null; }
            set { }
        }

        public EventListener onClick { get { return _onClick ?? (_onClick = new EventListener(this)); } }
        public EventListener onTouchBegin { get { return _onTouchBegin ?? (_onTouchBegin = new EventListener(this)); } }
        public EventListener onTouchEnd { get { return _onTouchEnd ?? (_onTouchEnd = new EventListener(this)); } }

        public GComponent asCom { get { return this as GComponent; } }
        public GImage asImage { get { return this as GImage; } }
        public GTextField asTextField { get { return this as GTextField; } }
        public GLoader asLoader { get { return this as GLoader; } }
        public GList asList { get { return this as GList; } }
        public GProgressBar asProgress { get { return this as GProgressBar; } }

        /// <summary>
        /// Takes the object off its parent; its transitions stop.
        /// </summary>
        public virtual void Dispose()
        {
            disposed = true;
            if (parent != null)
                parent.RemoveChild(this);
        }
    }

    public class GComponent : GObject
    {
        readonly List<GObject> _children = new List<GObject>();
        readonly List<Controller> _controllers = new List<Controller>();
        internal readonly List<Transition> transitions = new List<Transition>();

        public List<Controller> Controllers { get { return _controllers; } }

        public int numChildren { get { return _children.Count; } }

        public virtual GObject AddChild(GObject child)
        {
            if (child.parent != null)
                child.parent.RemoveChild(child);
            _children.Add(child);
            child.parent = this;
            return child;
        }

        internal virtual GObject RemoveChild(GObject child)
        {
            if (_children.Remove(child))
                child.parent = null;
            return child;
        }

        public void RemoveChildren()
        {
            while (_children.Count > 0)
                RemoveChild(_children[_children.Count - 1]);
        }

        /// <summary>
        /// The first direct child of that name, else null.
        /// </summary>
        public GObject GetChild(string name)
        {
            return _children.Find(c => c.name == name);
        }

        public GObject GetChildAt(int index)
        {
            return _children[index];
        }

        public Controller GetController(string name)
        {
            return _controllers.Find(c => c.name == name);
        }

        public Transition GetTransition(string name)
        {
            return transitions.Find(t => t.name == name);
        }

        /// <summary>
        /// Only the transitions are stopped and the component taken off its parent; its children
        /// are not disposed, unlike FairyGUI, where disposing a component disposes its children
        /// too.
        /// </summary>
        public override void Dispose()
        {
            foreach (Transition t in transitions)
                t.Stop();
            base.Dispose();
        }
    }

    public class GButton : GComponent
    {
    }

    /// <summary>
    /// Holds no children: its members (siblings that name it as their group) are displayed only while it is.
    /// </summary>
    public class GGroup : GObject
    {
    }

    public class GImage : GObject
    {
        public float fillAmount = 1;
    }

    public class GTextField : GObject
    {
        string _text = string.Empty;

        public override string text
        {
            get { return _text; }
            set { _text = value ?? string.Empty; }
        }
    }

    public class GLoader : GObject
    {
        public string url;
    }

    public class GProgressBar : GComponent
    {
        public double value;
    }

    public delegate void ListItemRenderer(int index, GObject item);

    /// <summary>
    /// Items are made from defaultItem. A click on an item (its onClick) raises onClickItem with data = the item.
    /// </summary>
    public class GList : GComponent
    {
        internal string defaultItem;
        public ListItemRenderer itemRenderer;
        readonly EventListener _onClickItem;
        readonly EventCallback1 _itemClicked;

        public GList()
        {
            _onClickItem = new EventListener(this);
            _itemClicked = context => _onClickItem.Call(context.sender);
        }

        public EventListener onClickItem { get { return _onClickItem; } }

        public override GObject AddChild(GObject child)
        {
            base.AddChild(child);
            child.onClick.Add(_itemClicked);
            return child;
        }

        internal override GObject RemoveChild(GObject child)
        {
            child.onClick.Remove(_itemClicked);
            return base.RemoveChild(child);
        }

        public GObject AddItemFromPool()
        {
            // Always builds a new item from defaultItem, unlike FairyGUI, which reuses items from
            // the list's pool; items that numItems drops are not kept for reuse.
            return AddChild(UIPackage.CreateObjectFromURL(defaultItem));
        }

        /// <summary>
        /// Makes or drops items until there are that many, then renders each in order.
        /// </summary>
        public int numItems
        {
            get { return numChildren; }
            set
            {
                while (numChildren < value)
                    AddItemFromPool();
                while (numChildren > value)
                    RemoveChild(GetChildAt(numChildren - 1));
                if (itemRenderer != null)
                    for (int i = 0; i < value; i++)
                        itemRenderer(i, GetChildAt(i));
            }
        }
    }
}
