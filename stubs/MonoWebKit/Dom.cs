// The DOM of the browser engine stand-in (see WebBrowser.cs): HtmlAgilityPack's nodes behind the
// Mono.WebBrowser.DOM interfaces that Mono's HtmlDocument and HtmlElement call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using HtmlAgilityPack;
using Mono.WebBrowser.DOM;

namespace Mono.WebKit
{
    /// <summary>
    /// The events and tree members that documents and elements share.
    /// </summary>
    internal abstract class Node : INode
    {
        protected readonly Document fOwner;
        protected readonly HtmlNode fNode;

        protected Node(Document owner, HtmlNode node)
        {
            fOwner = owner;
            fNode = node;
        }

        public IDocument Owner { get { return fOwner; } }
        /// <summary>
        /// The root html element gets no Parent here, whereas in a browser DOM its parent is the
        /// document.
        /// </summary>
        public INode Parent { get { return fNode.ParentNode == null || fNode.ParentNode.NodeType != HtmlNodeType.Element ? null : fOwner.Wrap(fNode.ParentNode); } }
        public string LocalName { get { return fNode.Name; } }
        public NodeType Type { get { return fNode.NodeType == HtmlNodeType.Document ? NodeType.Document : NodeType.Element; } }
        /// <summary>
        /// Value cannot be set in this stub; a browser DOM sets a node's value.
        /// </summary>
        public string Value { get { return fNode.InnerText; } set { throw new NotSupportedException(); } }
        public IntPtr AccessibleObject { get { return IntPtr.Zero; } }

        /// <summary>
        /// Raises the named event ("click" or "onclick"); a click on a check box ticks or unticks it.
        /// </summary>
        public void FireEvent(string name)
        {
            // Only five event names are handled, any other throws, and handlers run only on this
            // node. A browser dispatches any event and bubbles it to the ancestors.
            name = name.ToLowerInvariant();
            if (name.StartsWith("on"))
                name = name.Substring(2);
            if (name == "click" && fNode.Name == "input" && fNode.GetAttributeValue("type", "") == "checkbox")
            {
                if (fNode.Attributes["checked"] != null)
                    fNode.Attributes.Remove("checked");
                else
                    fNode.SetAttributeValue("checked", "checked");
            }
            NodeEventHandler handler;
            switch (name)
            {
                case "click": handler = Click; break;
                case "dblclick": handler = DoubleClick; break;
                case "mousedown": handler = MouseDown; break;
                case "mouseup": handler = MouseUp; break;
                case "keydown": handler = KeyDown; break;
                default: throw new NotSupportedException(name);
            }
            if (handler != null)
                handler(this, new NodeEventArgs(this));
        }

        /// <summary>
        /// These tree edits and moves through the tree throw here, while a browser DOM performs
        /// them.
        /// </summary>
        public INode InsertBefore(INode child, INode refChild) { throw new NotSupportedException(); }
        public INode ReplaceChild(INode child, INode oldChild) { throw new NotSupportedException(); }
        public INode RemoveChild(INode child) { throw new NotSupportedException(); }
        public INode AppendChild(INode child) { throw new NotSupportedException(); }
        public void AttachEventHandler(string name, EventHandler handler) { throw new NotSupportedException(); }
        public void DetachEventHandler(string name, EventHandler handler) { throw new NotSupportedException(); }
        public void AttachEventHandler(string name, Delegate handler) { throw new NotSupportedException(); }
        public void DetachEventHandler(string name, Delegate handler) { throw new NotSupportedException(); }
        public IAttributeCollection Attributes { get { throw new NotSupportedException(); } }
        public INodeList ChildNodes { get { throw new NotSupportedException(); } }
        public INode FirstChild { get { throw new NotSupportedException(); } }
        public INode LastChild { get { throw new NotSupportedException(); } }
        public INode Next { get { throw new NotSupportedException(); } }
        public INode Previous { get { throw new NotSupportedException(); } }

        public event NodeEventHandler Click;
        public event NodeEventHandler DoubleClick;
        public event NodeEventHandler KeyDown;
        public event NodeEventHandler KeyPress;
        public event NodeEventHandler KeyUp;
        public event NodeEventHandler MouseDown;
        public event NodeEventHandler MouseEnter;
        public event NodeEventHandler MouseLeave;
        public event NodeEventHandler MouseMove;
        public event NodeEventHandler MouseOver;
        public event NodeEventHandler MouseUp;
        public event NodeEventHandler OnFocus;
        public event NodeEventHandler OnBlur;
    }

    internal class Document : Node, IDocument
    {
        private readonly WebBrowser fBrowser;
        private readonly string fUrl;
        // One wrapper a node, so handlers attached through one HtmlElement reach the next.
        private readonly ConditionalWeakTable<HtmlNode, Element> fElements = new ConditionalWeakTable<HtmlNode, Element>();

        public Document(WebBrowser browser, string url, string html) : base(null, Parse(html))
        {
            fBrowser = browser;
            fUrl = url;
        }

        private static HtmlNode Parse(string html)
        {
            HtmlDocument document = new HtmlDocument();
            document.LoadHtml(html);
            return document.DocumentNode;
        }

        internal Element Wrap(HtmlNode node)
        {
            return node == null ? null : fElements.GetValue(node, n => new Element(this, n));
        }

        internal WebBrowser Browser { get { return fBrowser; } }

        public string Url { get { return fUrl; } }

        public IElement DocumentElement
        {
            // A new wrapper of the document node is returned on each read, unlike a browser, which
            // returns the html element itself.
            get { return new DocumentRoot(this, fNode); }
        }

        public IElement Body { get { return Wrap(fNode.SelectSingleNode("//body")); } }

        public string Title
        {
            get
            {
                HtmlNode title = fNode.SelectSingleNode("//title");
                return title == null ? "" : HtmlEntity.DeEntitize(title.InnerText);
            }
            set { throw new NotSupportedException(); }
        }

        public IElement GetElementById(string id)
        {
            foreach (HtmlNode node in fNode.Descendants())
            {
                if (node.NodeType == HtmlNodeType.Element && node.GetAttributeValue("id", null) == id)
                    return Wrap(node);
            }
            return null;
        }

        public IElementCollection GetElementsByTagName(string name)
        {
            return new ElementCollection(this, fNode, name);
        }

        /// <summary>
        /// Always null in this stub, since it does no layout.
        /// </summary>
        public IElement GetElement(int x, int y) { return null; }
        public IAttribute CreateAttribute(string name) { throw new NotSupportedException(); }
        public IElement CreateElement(string name) { throw new NotSupportedException(); }
        public void Write(string text) { throw new NotSupportedException(); }
        public string InvokeScript(string script) { throw new NotSupportedException(); }
        public IElement Active { get { throw new NotSupportedException(); } }
        public string ActiveLinkColor { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        public IElementCollection Anchors { get { return GetElementsByTagName("a"); } }
        public IElementCollection Applets { get { throw new NotSupportedException(); } }
        public string Background { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        public string BackColor { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        /// <summary>
        /// Fixed at "utf-8" whatever the page declares, unlike a browser, which reports the page's
        /// own encoding.
        /// </summary>
        public string Charset { get { return "utf-8"; } set { throw new NotSupportedException(); } }
        public string Cookie { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        public IDocumentType DocType { get { throw new NotSupportedException(); } }
        public string Domain { get { return new Uri(fUrl).Host; } }
        public string ForeColor { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        public IElementCollection Forms { get { return GetElementsByTagName("form"); } }
        public IElementCollection Images { get { return GetElementsByTagName("img"); } }
        public IDOMImplementation Implementation { get { throw new NotSupportedException(); } }
        public string LinkColor { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        public IElementCollection Links { get { return GetElementsByTagName("a"); } }
        public IStylesheetList Stylesheets { get { throw new NotSupportedException(); } }
        public string VisitedLinkColor { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        public IWindow Window { get { throw new NotSupportedException(); } }
        public event EventHandler LoadStopped;
    }

    internal class Element : Node, IElement
    {
        private static readonly string[] fBooleanAttributes = { "checked", "disabled", "selected", "readonly" };

        public Element(Document owner, HtmlNode node) : base(owner, node)
        {
        }

        /// <summary>
        /// An attribute's value, "" when it is missing. A boolean attribute reads "True" or "False",
        /// as the property it stands for.
        /// </summary>
        public string GetAttribute(string name)
        {
            name = name.ToLowerInvariant();
            if (Array.IndexOf(fBooleanAttributes, name) >= 0)
                return fNode.Attributes[name] != null ? "True" : "False";
            return HtmlEntity.DeEntitize(fNode.GetAttributeValue(name, ""));
        }

        public void SetAttribute(string name, string value)
        {
            name = name.ToLowerInvariant();
            if (Array.IndexOf(fBooleanAttributes, name) >= 0 && (String.IsNullOrEmpty(value) || value.Equals("false", StringComparison.OrdinalIgnoreCase)))
                fNode.Attributes.Remove(name);
            else
                fNode.SetAttributeValue(name, value);
        }

        public bool HasAttribute(string name)
        {
            return fNode.Attributes[name.ToLowerInvariant()] != null;
        }

        public string Style
        {
            get { return GetAttribute("style"); }
            set { SetAttribute("style", value); }
        }

        public string TagName { get { return fNode.Name.ToUpperInvariant(); } }
        public string InnerText { get { return HtmlEntity.DeEntitize(fNode.InnerText); } set { fNode.InnerHtml = System.Net.WebUtility.HtmlEncode(value); } }
        public string InnerHTML { get { return fNode.InnerHtml; } set { fNode.InnerHtml = value; } }
        public string OuterText { get { return InnerText; } set { OuterHTML = System.Net.WebUtility.HtmlEncode(value); } }

        /// <summary>
        /// Setting it puts the parsed text in the element's place.
        /// </summary>
        public virtual string OuterHTML
        {
            get { return fNode.OuterHtml; }
            set
            {
                HtmlNode parent = fNode.ParentNode;
                HtmlDocument fragment = new HtmlDocument();
                fragment.LoadHtml(value ?? "");
                foreach (HtmlNode node in new List<HtmlNode>(fragment.DocumentNode.ChildNodes))
                    parent.InsertBefore(node, fNode);
                parent.RemoveChild(fNode);
            }
        }

        /// <summary>
        /// The size the element's inline style or attributes give; no layout is done.
        /// </summary>
        public int ClientWidth { get { return Dimension("width"); } }
        public int ClientHeight { get { return Dimension("height"); } }

        private int Dimension(string name)
        {
            // Only the leading digits of an inline value count. For example, "width: 120px" gives
            // 120 and "width:50%" gives 50, whereas a browser measures the laid-out box.
            Match match = Regex.Match(GetAttribute("style"), "(^|;)\\s*" + name + "\\s*:\\s*(\\d+)");
            int value;
            if (match.Success)
                return int.Parse(match.Groups[2].Value);
            return int.TryParse(GetAttribute(name), out value) ? value : 0;
        }

        public IElementCollection GetElementsByTagName(string name)
        {
            return new ElementCollection(fOwner, fNode, name);
        }

        public IElementCollection Children { get { return new ElementCollection(fOwner, fNode, null); } }
        public IElementCollection All { get { return new ElementCollection(fOwner, fNode, "*"); } }
        public IElement AppendChild(IElement child) { throw new NotSupportedException(); }
        /// <summary>
        /// Focus and Blur do nothing here and raise no OnFocus or OnBlur event, while a browser
        /// moves the input focus.
        /// </summary>
        public void Blur() { }
        public void Focus() { }
        public void ScrollIntoView(bool alignWithTop) { }
        public int ScrollHeight { get { return ClientHeight; } }
        public int ScrollWidth { get { return ClientWidth; } }
        /// <summary>
        /// Scroll and offset positions are fixed at 0, and setting them is ignored; a browser
        /// scrolls and reports layout positions.
        /// </summary>
        public int ScrollLeft { get { return 0; } set { } }
        public int ScrollTop { get { return 0; } set { } }
        public int OffsetHeight { get { return ClientHeight; } }
        public int OffsetWidth { get { return ClientWidth; } }
        public int OffsetLeft { get { return 0; } }
        public int OffsetTop { get { return 0; } }
        public IElement OffsetParent { get { throw new NotSupportedException(); } }
        public int TabIndex { get { return fNode.GetAttributeValue("tabindex", 0); } set { SetAttribute("tabindex", value.ToString()); } }
        public bool Disabled { get { return HasAttribute("disabled"); } set { SetAttribute("disabled", value.ToString()); } }
        public System.IO.Stream ContentStream { get { throw new NotSupportedException(); } }
    }

    /// <summary>
    /// The whole document as one element: its OuterHTML is the page's text, and setting it shows
    /// a new page (about:blank) as WebBrowser.DocumentText does.
    /// </summary>
    internal class DocumentRoot : Element
    {
        public DocumentRoot(Document owner, HtmlNode node) : base(owner, node)
        {
        }

        public override string OuterHTML
        {
            get { return fNode.OuterHtml; }
            set { fOwner.Browser.Render(value); }
        }
    }

    /// <summary>
    /// The elements under a node with a tag name ("*" for all, null for the children), in page
    /// order, taken when the collection is made.
    /// </summary>
    internal class ElementCollection : IElementCollection
    {
        private readonly List<IElement> fItems = new List<IElement>();

        public ElementCollection(Document owner, HtmlNode root, string name)
        {
            IEnumerable<HtmlNode> nodes = name == null ? root.ChildNodes : root.Descendants();
            foreach (HtmlNode node in nodes)
            {
                if (node.NodeType == HtmlNodeType.Element && (name == null || name == "*" || node.Name.Equals(name, StringComparison.OrdinalIgnoreCase)))
                    fItems.Add(owner.Wrap(node));
            }
        }

        public IElement this[int index] { get { return fItems[index]; } set { throw new NotSupportedException(); } }
        INode INodeList.this[int index] { get { return fItems[index]; } set { throw new NotSupportedException(); } }
        object IList.this[int index] { get { return fItems[index]; } set { throw new NotSupportedException(); } }
        public int Count { get { return fItems.Count; } }
        public IEnumerator GetEnumerator() { return fItems.GetEnumerator(); }
        public bool IsFixedSize { get { return true; } }
        public bool IsReadOnly { get { return true; } }
        public bool IsSynchronized { get { return false; } }
        public object SyncRoot { get { return fItems; } }
        public int Add(object value) { throw new NotSupportedException(); }
        public void Clear() { throw new NotSupportedException(); }
        public bool Contains(object value) { return fItems.Contains(value as IElement); }
        public int IndexOf(object value) { return fItems.IndexOf(value as IElement); }
        public void Insert(int index, object value) { throw new NotSupportedException(); }
        public void Remove(object value) { throw new NotSupportedException(); }
        public void RemoveAt(int index) { throw new NotSupportedException(); }
        public void CopyTo(Array array, int index) { ((ICollection)fItems).CopyTo(array, index); }
    }
}
