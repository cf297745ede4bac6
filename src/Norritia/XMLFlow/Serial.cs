/*
 * Writes a diagram held by an AddFlow object (its nodes, links and captions) to an XML stream and
 * rebuilds one from such a stream. Writing emits item counts on the root element, then a version,
 * then NodeModel, LinkModel and CaptionModel elements holding only properties that differ from
 * fixed baselines, then each item holding only what differs from its model; links and captions
 * refer to other items by their position in the written sequence. Reading is one forward pass in
 * which a LoadState decides whether each property element belongs to a model or to the item opened
 * last; items are gathered in document order as private subclasses that carry raw positions, pins
 * and points. Only after the stream ends are nodes, then links, then captions added between
 * BeginUpdate and EndUpdate, with references and z-order resolved from those positions. Older
 * element names and value spellings are mapped onto current properties while reading.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;

using System.Xml;

using Norritia.Flow;
using Norritia.Geometries;

namespace Norritia.XMLFlow
{
    /// <summary>
    /// Conversion methods from and to XML streams.
    /// </summary>
    public static class Serial
    {
        /// <summary>
        /// Converts an AddFlow collection into a XML stream.
        /// </summary>
        /// <param name="tw">XML stream.</param>
        /// <param name="addflow">AddFlow object.</param>
        public static void FlowToXML(XmlTextWriter tw, AddFlow addflow)
        {
            // Saves every item rather than only the selection; it behaves like the three-argument
            // overload called with false.
            FlowToXML2(tw, addflow, false);
        }

        /// <summary>
        /// Converts an AddFlow collection into a XML stream.
        /// </summary>
        /// <param name="tw">XML stream.</param>
        /// <param name="addflow">AddFlow object.</param>
        /// <param name="IsSelected">True if only selected items</param>
        public static void FlowToXML(XmlTextWriter tw, AddFlow addflow, bool IsSelected)
        {
            // The flag is passed straight through; when true the items come from SelectedItems,
            // and a link is kept only if both its nodes are among those items (see FlowToXML2).
            FlowToXML2(tw, addflow, IsSelected);
        }

        /// <summary>
        /// Loads an AddFlow collection from a XML stream.
        /// </summary>
        /// <param name="tr">XML stream.</param>
        /// <param name="addflow">AddFlow object.</param>
        public static void XMLToFlow(XmlTextReader tr, AddFlow addflow)
        {
            // Loads without marking the new items selected and passes false for
            // acceptDefaultValues, so the AddFlow object's own NodeModel, LinkModel and
            // CaptionModel are left in place; the models read from the stream still shape the
            // loaded items themselves.
            XMLToFlow2(tr, addflow, false, false);
        }

        /// <summary>
        /// Loads an AddFlow collection from a XML stream.
        /// </summary>
        /// <param name="tr">XML stream.</param>
        /// <param name="addflow">AddFlow object.</param>
        /// <param name="IsSelected">True if only selected items</param>
        public static void XMLToFlow(XmlTextReader tr, AddFlow addflow,
            bool IsSelected)
        {
            // Unlike the two-argument overload, this one passes true for acceptDefaultValues, so
            // after loading the models read from the stream replace the AddFlow object's
            // NodeModel, LinkModel and CaptionModel.
            XMLToFlow2(tr, addflow, IsSelected, true);
        }

        /// <summary>
        /// Loads an AddFlow collection from a XML stream.
        /// </summary>
        /// <param name="tr">XML stream.</param>
        /// <param name="addflow">AddFlow object.</param>
        /// <param name="IsSelected">True if only selected items</param>
        /// <param name="acceptDefaultValues">A Boolean value indicating whether the specifications for the flowchart 
        /// should override the default spec (true) or not (false).</param>
        public static void XMLToFlow(XmlTextReader tr, AddFlow addflow,
            bool IsSelected, bool acceptDefaultValues)
        {
            // All public loaders end in XMLToFlow2; IsSelected marks every loaded item selected
            // afterwards, and acceptDefaultValues decides whether the models read from the stream
            // are assigned to addflow at the end.
            XMLToFlow2(tr, addflow, IsSelected, acceptDefaultValues);
        }

        /// <summary>
        /// Writes the whole document in one pass and flushes the writer, leaving it and its stream
        /// open for the caller. The element order matters to XMLToFlow2: the models come before the
        /// items so each item element can carry only its differences from a model the reader has
        /// already rebuilt, and items come in list order because the reader numbers them by their
        /// position in the file.
        /// </summary>
        private static void FlowToXML2(XmlTextWriter tw, AddFlow af, bool IsSelected)
        {
            // Indentation only adds whitespace nodes, which the reader skips because it handles
            // element nodes only.
            tw.Formatting = Formatting.Indented;
            tw.WriteStartDocument();
            // The comment node is written for people reading the file; XMLToFlow2 skips it like
            // any non-element node.
            tw.WriteComment("AddFlow.net diagram");

            tw.WriteStartElement("AddFlow");

            // FillHeader writes attributes, so it has to run while the AddFlow start tag is still
            // open, before the first child element; moving it after the Version element would make
            // the writer reject the attributes.
            FillHeader(tw, af, IsSelected);

            // Actual version.
            tw.WriteElementString("Version", af.ProductVersion);

            // NodeModel, LinkModel and CaptionModel (default values).
            if (af.ShouldSerializeNodeModel())
                NodeModelToXML(tw, af.NodeModel);

            // Each model element is written only when the AddFlow object reports that model as
            // worth saving; without a LinkModel element the reader keeps its fresh Link as the
            // link model, and the same holds for nodes and captions.
            if (af.ShouldSerializeLinkModel())
                LinkModelToXML(tw, af.LinkModel);

            if (af.ShouldSerializeCaptionModel())
                CaptionModelToXML(tw, af.CaptionModel);

            // Save items (nodes, links and captions).
            // Meanwhile, save their identifiers at the edges of the links.
            IList all = IsSelected ? af.SelectedItems : af.Items;
            // A link is written only when both its nodes are, so the skipped links are left out
            // before numbering: the indices then match the order in which the reader numbers them.
            IList list = all.Cast<Item>().Where(i => !(i is Link) ||
                (all.Contains(((Link)i).Org) && all.Contains(((Link)i).Dst))).ToList();

            // The index written for an item is its position in the filtered list, and the reader
            // appends each Node, Link and Caption element to its own list in the same order, so
            // the two positions agree. Example: items [node A, node B, link A to B, caption owned
            // by B] are written with indices 0, 1, 2 and 3, the link with Org 0 and Dst 1, and the
            // caption with Owner 1.
            foreach (Item item in list)
            {
                int index = list.IndexOf(item);
                if (item is Node)
                {
                    Node n = (Node)item;
                    NodeToXML(tw, n, index);
                }
                else if (item is Link)
                {
                    Link l = (Link)item;
                    // Store indices.
                    int idOrg = list.IndexOf(l.Org);
                    // IndexOf gives -1 for a node outside the list; the filtering above has
                    // already kept only links whose origin and destination are both in it.
                    int idDst = list.IndexOf(l.Dst);
                    if ((idOrg >= 0) && (idDst >= 0))
                    {
                        LinkToXML(tw, l, idOrg, idDst, index);
                    }
                }
                else if (item is Caption)
                {
                    Caption c = (Caption)item;
                    // IndexOf gives -1 when the caption has no owner or its owner is not among the
                    // saved items; the reader treats a negative Owner as no owner at all.
                    int idOwner = list.IndexOf(c.Owner);
                    CaptionToXML(tw, c, idOwner, index);
                }
            }
            // Closes the root element; WriteEndDocument closes anything still open, and Flush
            // pushes buffered text to the underlying stream without closing it.
            tw.WriteEndElement();
            tw.WriteEndDocument();
            tw.Flush();
        }

        /// <summary>
        /// Writes the Nodes, Links and Captions count attributes onto the root element the caller
        /// has just opened. In selection mode the counts come from SelectedItems, with a link
        /// counted only when its origin and destination are both selected; otherwise each kind is
        /// counted over all items with OfType.
        /// </summary>
        private static void FillHeader(XmlTextWriter tw, AddFlow af, bool isSelected)
        {
            int nNodes = 0;
            int nLinks = 0;
            int nCaptions = 0;

            if (isSelected)
            {
                // After an item's kind has been counted, continue skips the remaining type tests
                // for it.
                foreach (Item item in af.SelectedItems)
                {
                    if (item is Node)
                    {
                        nNodes++;
                        continue;
                    }
                    if (item is Link)
                    {
                        Link link = (Link)item;
                        // FlowToXML2 likewise leaves out links whose two nodes are not both among
                        // the saved items, so a selected link hanging from an unselected node is
                        // not counted here.
                        if (link.Org.IsSelected && link.Dst.IsSelected)
                        {
                            nLinks++;
                        }
                        continue;
                    }
                    if (item is Caption)
                        nCaptions++;
                }
            }
            else
            {
                // OfType tests the runtime type, so any subclass of Node, Link or Caption is
                // counted with its base kind; the arrays exist only to be counted.
                Node[] nodes = af.Items.OfType<Node>().ToArray();
                Link[] links = af.Items.OfType<Link>().ToArray();
                Caption[] captions = af.Items.OfType<Caption>().ToArray();

                nNodes = nodes.Count();
                nLinks = links.Count();
                nCaptions = captions.Count();
            }

            // Count nodes, links and captions.
            tw.WriteAttributeString("Nodes", XmlConvert.ToString(nNodes));
            tw.WriteAttributeString("Links", XmlConvert.ToString(nLinks));
            tw.WriteAttributeString("Captions", XmlConvert.ToString(nCaptions));
        }

        /// <summary>
        /// Writes the NodeModel element with only those model properties that differ from fixed
        /// baselines: the control default font, the system window, window-text and control colors,
        /// no shadow, gray-text shadow color, a shadow a quarter of the system icon size each way
        /// (8 by 8 for a 32-pixel icon), rectangle shape, centered text and image, thickness 1,
        /// solid dash, normal back mode and backward-diagonal gradient. A model equal to all
        /// baselines produces an empty NodeModel element. Booleans are written only for their
        /// non-usual value, as the literal strings True or False.
        /// </summary>
        private static void NodeModelToXML(XmlTextWriter tw, Node dnp)
        {
            // Colors are stored as the signed integer from ToArgb, so opaque white is written as
            // -1 and opaque black as -16777216; the reader turns that number back with
            // Color.FromArgb.
            tw.WriteStartElement("NodeModel");

            // Font.
            if (!dnp.Font.Equals(Control.DefaultFont))
                FontToXML(tw, dnp.Font);

            // Fill color.
            if (!dnp.FillColor.Equals(SystemColors.Window))
                tw.WriteElementString("FillColor", dnp.FillColor.ToArgb().ToString());

            // Draw color.
            if (!dnp.DrawColor.Equals(SystemColors.WindowText))
                tw.WriteElementString("DrawColor", dnp.DrawColor.ToArgb().ToString());

            // Text color
            if (!dnp.TextColor.Equals(SystemColors.WindowText))
                tw.WriteElementString("TextColor", dnp.TextColor.ToArgb().ToString());

            // Gradient color
            if (!dnp.GradientColor.Equals(SystemColors.Control))
                tw.WriteElementString("GradientColor", dnp.GradientColor.ToArgb().ToString());

            // Shadow style
            if (dnp.ShadowStyle != ShadowStyle.NoShadow)
                tw.WriteElementString("ShadowStyle", dnp.ShadowStyle.ToString());

            // Shadow color
            if (dnp.ShadowColor != SystemColors.GrayText)
                tw.WriteElementString("ShadowColor", dnp.ShadowColor.ToArgb().ToString());

            // Shadow size
            if ((dnp.ShadowSize.Width != SystemInformation.IconSize.Width / 4) ||
                (dnp.ShadowSize.Height != SystemInformation.IconSize.Height / 4))
                ShadowSizeToXML(tw, dnp.ShadowSize);

            // Shape family
            if (dnp.ShapeFamily != ShapeFamily.Rectangle)
                tw.WriteElementString("ShapeFamily", dnp.ShapeFamily.ToString());

            // Text position
            if (dnp.TextPosition != TextPosition.CenterMiddle)
                tw.WriteElementString("TextPosition", dnp.TextPosition.ToString());

            // Thickness
            if (dnp.Thickness != 1)
                tw.WriteElementString("Thickness", XmlConvert.ToString(dnp.Thickness));

            // Dash style
            if (dnp.DashStyle != DashStyle.Solid)
                tw.WriteElementString("DashStyle", dnp.DashStyle.ToString());

            // Back mode
            // Default.BackMode = BackMode.Normal
            if (dnp.BackMode != BackMode.Normal)
                tw.WriteElementString("BackMode", dnp.BackMode.ToString());
                    
            // GradientMode
            if (dnp.GradientMode != LinearGradientMode.BackwardDiagonal)
                tw.WriteElementString("GradientMode", dnp.GradientMode.ToString());

            // Text and image margins
            if (dnp.ShouldSerializeTextMargin())
                TextMarginToXML(tw, dnp.TextMargin);

            // The margins are not compared with a baseline here; the model's own ShouldSerialize
            // methods decide whether TextMargin and ImageMargin elements are written.
            if (dnp.ShouldSerializeImageMargin())
                ImageMarginToXML(tw, dnp.ImageMargin);

            // Image position
            if (dnp.ImagePosition != ImagePosition.CenterMiddle)
                tw.WriteElementString("ImagePosition", dnp.ImagePosition.ToString());

            // Text position
            if (dnp.TextPosition != TextPosition.CenterMiddle)
                tw.WriteElementString("TextPosition", dnp.TextPosition.ToString());

            // Boolean attributes

            if (!dnp.IsHitTestVisible)
                tw.WriteElementString("IsHitTestVisible", "False");

            // Each flag below is written only when it differs from its usual value; on reading
            // only the exact string True counts as true, so False and any other text both read as
            // false.
            if (!dnp.IsSelectable)
                tw.WriteElementString("IsSelectable", "False");

            if (dnp.IsOwnerDraw)
                tw.WriteElementString("IsOwnerDraw", "True");

            if (!dnp.IsXMoveable)
                tw.WriteElementString("IsXMoveable", "False");

            if (!dnp.IsYMoveable)
                tw.WriteElementString("IsYMoveable", "False");

            if (!dnp.IsXSizeable)
                tw.WriteElementString("IsXSizeable", "False");

            if (!dnp.IsYSizeable)
                tw.WriteElementString("IsYSizeable", "False");

            if (!dnp.IsEditable)
                tw.WriteElementString("IsEditable", "False");

            if (!dnp.IsInLinkable)
                tw.WriteElementString("IsInLinkable", "False");

            if (!dnp.IsOutLinkable)
                tw.WriteElementString("IsOutLinkable", "False");

            if (!dnp.IsCaptionsHilighted)
                tw.WriteElementString("IsCaptionsHilighted", "False");

            // Tooltip
            if ((dnp.Tooltip != null) && (dnp.Tooltip.Length > 0))
                tw.WriteElementString("Tooltip", dnp.Tooltip);

            // Text
            if ((dnp.Text != null) && (dnp.Text.Length > 0))
                tw.WriteElementString("Text", dnp.Text);

            // Image
            if (dnp.Image != null)
                ImageToXML(tw, dnp.Image);

            // Pins
            if (dnp.ShouldSerializePins())
                PinsToXML(tw, dnp);

            // Closes NodeModel; the Pin children written just before it are added by the reader to
            // the model's pin list while its state is NodeModel.
            tw.WriteEndElement();
        }

        /// <summary>
        /// Writes the LinkModel element in the same way as NodeModelToXML, with link baselines:
        /// normal line style, no rounded corners, jump size 3, thickness 1, solid dash, no shadow
        /// and normal back mode. IsOrientedText, IsAdjustOrg, IsAdjustDst, IsArrowOrg and
        /// IsArrowMid are written only when true, while IsHitTestVisible, IsSelectable,
        /// IsStretchable, IsArrowDst and IsCaptionsHilighted are written only when false.
        /// </summary>
        private static void LinkModelToXML(XmlTextWriter tw, Link dlp)
        {
            // No gradient, shape, margin, image or pin values are written for links, and the
            // reader drops those elements while its state is LinkModel.
            tw.WriteStartElement("LinkModel");

            // Font
            if (!dlp.Font.Equals(Control.DefaultFont))
                FontToXML(tw, dlp.Font);

            // Fill color
            if (!dlp.FillColor.Equals(SystemColors.Window))
                tw.WriteElementString("FillColor", dlp.FillColor.ToArgb().ToString());

            // Draw color.
            if (!dlp.DrawColor.Equals(SystemColors.WindowText))
                tw.WriteElementString("DrawColor", dlp.DrawColor.ToArgb().ToString());

            // Text color
            if (!dlp.TextColor.Equals(SystemColors.WindowText))
                tw.WriteElementString("TextColor", dlp.TextColor.ToArgb().ToString());

            // Style.
            // Default.LineStyle = LineStyle.Normal.
            if (dlp.LineStyle != LineStyle.Normal)
                tw.WriteElementString("LineStyle", dlp.LineStyle.ToString());

            // Rounded corner.
            if (dlp.RoundedCornerSize != 0)
                tw.WriteElementString("RoundedCornerSize",
                    XmlConvert.ToString(dlp.RoundedCornerSize));

            // Jump size.
            if (dlp.JumpSize != 3)
                tw.WriteElementString("JumpSize", XmlConvert.ToString(dlp.JumpSize));

            // Back mode
            // Default.BackMode = BackMode.Normal
            if (dlp.BackMode != BackMode.Normal)
                tw.WriteElementString("BackMode", dlp.BackMode.ToString());

            // Thickness
            if (dlp.Thickness != 1)
                tw.WriteElementString("Thickness", XmlConvert.ToString(dlp.Thickness));

            // Dash style
            if (dlp.DashStyle != DashStyle.Solid)
                tw.WriteElementString("DashStyle", dlp.DashStyle.ToString());

            // Shadow style
            if (dlp.ShadowStyle != ShadowStyle.NoShadow)
                tw.WriteElementString("ShadowStyle", dlp.ShadowStyle.ToString());

            // Shadow color
            if (dlp.ShadowColor != SystemColors.GrayText)
                tw.WriteElementString("ShadowColor", dlp.ShadowColor.ToArgb().ToString());

            // Shadow size
            if ((dlp.ShadowSize.Width != SystemInformation.IconSize.Width / 4) ||
                (dlp.ShadowSize.Height != SystemInformation.IconSize.Height / 4))
                ShadowSizeToXML(tw, dlp.ShadowSize);

            // Boolean attributes

            if (!dlp.IsHitTestVisible)
                tw.WriteElementString("IsHitTestVisible", "False");

            if (!dlp.IsSelectable)
                tw.WriteElementString("IsSelectable", "False");

            if (dlp.IsOwnerDraw)
                tw.WriteElementString("IsOwnerDraw", "True");

            if (dlp.IsOrientedText)
                tw.WriteElementString("IsOrientedText", "True");

            if (dlp.IsAdjustOrg)
                tw.WriteElementString("IsAdjustOrg", "True");

            if (dlp.IsAdjustDst)
                tw.WriteElementString("IsAdjustDst", "True");

            if (!dlp.IsStretchable)
                tw.WriteElementString("IsStretchable", "False");

            if (!dlp.IsArrowDst)
                tw.WriteElementString("IsArrowDst", "False");

            if (dlp.IsArrowOrg)
                tw.WriteElementString("IsArrowOrg", "True");

            if (dlp.IsArrowMid)
                tw.WriteElementString("IsArrowMid", "True");

            if (!dlp.IsCaptionsHilighted)
                tw.WriteElementString("IsCaptionsHilighted", "False");

            // Tooltip
            if ((dlp.Tooltip != null) && (dlp.Tooltip.Length > 0))
                tw.WriteElementString("Tooltip", dlp.Tooltip);

            // Text
            if ((dlp.Text != null) && (dlp.Text.Length > 0))
                tw.WriteElementString("Text", dlp.Text);

            tw.WriteEndElement();
        }

        /// <summary>
        /// Writes the CaptionModel element with the same baselines as the node model plus Dock None
        /// and an anchor position of 0.5 along a link; no pins are written for captions.
        /// </summary>
        private static void CaptionModelToXML(XmlTextWriter tw, Caption dcp)
        {
            tw.WriteStartElement("CaptionModel");

            // Font
            if (!dcp.Font.Equals(Control.DefaultFont))
                FontToXML(tw, dcp.Font);

            // Fill color
            if (!dcp.FillColor.Equals(SystemColors.Window))
                tw.WriteElementString("FillColor", dcp.FillColor.ToArgb().ToString());

            // Draw color.
            if (!dcp.DrawColor.Equals(SystemColors.WindowText))
                tw.WriteElementString("DrawColor", dcp.DrawColor.ToArgb().ToString());

            // Text color
            if (!dcp.TextColor.Equals(SystemColors.WindowText))
                tw.WriteElementString("TextColor", dcp.TextColor.ToArgb().ToString());

            // Gradient color
            if (!dcp.GradientColor.Equals(SystemColors.Control))
                tw.WriteElementString("GradientColor", dcp.GradientColor.ToArgb().ToString());

            // Shadow style
            if (dcp.ShadowStyle != ShadowStyle.NoShadow)
                tw.WriteElementString("ShadowStyle", dcp.ShadowStyle.ToString());

            // Shadow color
            if (dcp.ShadowColor != SystemColors.GrayText)
                tw.WriteElementString("ShadowColor", dcp.ShadowColor.ToArgb().ToString());

            // Shadow size
            if ((dcp.ShadowSize.Width != SystemInformation.IconSize.Width / 4) ||
                (dcp.ShadowSize.Height != SystemInformation.IconSize.Height / 4))
                ShadowSizeToXML(tw, dcp.ShadowSize);

            // Shape family
            if (dcp.ShapeFamily != ShapeFamily.Rectangle)
                tw.WriteElementString("ShapeFamily", dcp.ShapeFamily.ToString());

            // Text position
            if (dcp.TextPosition != TextPosition.CenterMiddle)
                tw.WriteElementString("TextPosition", dcp.TextPosition.ToString());

            // Thickness
            if (dcp.Thickness != 1)
                tw.WriteElementString("Thickness", XmlConvert.ToString(dcp.Thickness));

            // Dash style
            if (dcp.DashStyle != DashStyle.Solid)
                tw.WriteElementString("DashStyle", dcp.DashStyle.ToString());

            // Back mode
            // Default.BackMode = BackMode.Normal
            if (dcp.BackMode != BackMode.Normal)
                tw.WriteElementString("BackMode", dcp.BackMode.ToString());

            // GradientMode
            if (dcp.GradientMode != LinearGradientMode.BackwardDiagonal)
                tw.WriteElementString("GradientMode", dcp.GradientMode.ToString());

            // Text and image margins
            if (dcp.ShouldSerializeTextMargin())
                TextMarginToXML(tw, dcp.TextMargin);

            if (dcp.ShouldSerializeImageMargin())
                ImageMarginToXML(tw, dcp.ImageMargin);

            // Image position
            if (dcp.ImagePosition != ImagePosition.CenterMiddle)
                tw.WriteElementString("ImagePosition", dcp.ImagePosition.ToString());

            // Text position
            if (dcp.TextPosition != TextPosition.CenterMiddle)
                tw.WriteElementString("TextPosition", dcp.TextPosition.ToString());

            // Dock
            if (dcp.Dock != DockStyle.None)
                tw.WriteElementString("Dock", dcp.Dock.ToString());

            // AnchorLinkPosition
            if (dcp.AnchorPositionOnLink != 0.5f)
                tw.WriteElementString("AnchorPositionOnLink",
                XmlConvert.ToString(dcp.AnchorPositionOnLink));

            // Boolean attributes

            if (!dcp.IsHitTestVisible)
                tw.WriteElementString("IsHitTestVisible", "False");

            // Captions have no linkable or IsCaptionsHilighted flags in this element, and the
            // reader ignores IsCaptionsHilighted in caption states anyway.
            if (!dcp.IsSelectable)
                tw.WriteElementString("IsSelectable", "False");

            if (dcp.IsOwnerDraw)
                tw.WriteElementString("IsOwnerDraw", "True");

            if (!dcp.IsXMoveable)
                tw.WriteElementString("IsXMoveable", "False");

            if (!dcp.IsYMoveable)
                tw.WriteElementString("IsYMoveable", "False");

            if (!dcp.IsXSizeable)
                tw.WriteElementString("IsXSizeable", "False");

            if (!dcp.IsYSizeable)
                tw.WriteElementString("IsYSizeable", "False");

            if (!dcp.IsEditable)
                tw.WriteElementString("IsEditable", "False");

            // Tooltip
            if ((dcp.Tooltip != null) && (dcp.Tooltip.Length > 0))
                tw.WriteElementString("Tooltip", dcp.Tooltip);

            // Text
            if ((dcp.Text != null) && (dcp.Text.Length > 0))
                tw.WriteElementString("Text", dcp.Text);

            // Image
            if (dcp.Image != null)
                ImageToXML(tw, dcp.Image);

            tw.WriteEndElement();
        }

        /// <summary>
        /// Writes one Node element: its index and bounds as attributes, then only the properties
        /// that differ from the AddFlow object's current NodeModel. Text, tooltip and image are
        /// written whenever present rather than compared with the model, and margins and pins are
        /// written when the node's own ShouldSerialize methods ask for them.
        /// </summary>
        private static void NodeToXML(XmlTextWriter tw, Node node, int index)
        {
            // The node's AddFlow supplies the model to compare against; on reading, that model is
            // rebuilt before any item and each new node is constructed with it, so a property left
            // out here comes back as the model's value.
            Node dnp = node.AddFlow.NodeModel;

            tw.WriteStartElement("Node");

            // Bounds supplies left, top, width and height; XmlConvert writes the floats in
            // invariant form such as 10.5, and the reader parses them with XmlConvert.ToSingle, so
            // the current culture's decimal separator never matters.
            RectangleF r = node.Bounds;

            // Index
            tw.WriteAttributeString("Index", XmlConvert.ToString(index));

            // Location
            tw.WriteAttributeString("Left", XmlConvert.ToString(r.Left));
            tw.WriteAttributeString("Top", XmlConvert.ToString(r.Top));

            // Size
            tw.WriteAttributeString("Width", XmlConvert.ToString(r.Width));
            tw.WriteAttributeString("Height", XmlConvert.ToString(r.Height));

            // Fill color
            if (!node.FillColor.Equals(dnp.FillColor))
                tw.WriteElementString("FillColor", node.FillColor.ToArgb().ToString());

            // Draw color
            if (!node.DrawColor.Equals(dnp.DrawColor))
                tw.WriteElementString("DrawColor", node.DrawColor.ToArgb().ToString());

            // Text color
            if (!node.TextColor.Equals(dnp.TextColor))
                tw.WriteElementString("TextColor", node.TextColor.ToArgb().ToString());

            // Gradient color
            if (!node.GradientColor.Equals(dnp.GradientColor))
                tw.WriteElementString("GradientColor", node.GradientColor.ToArgb().ToString());

            // Back mode
            if (node.BackMode != dnp.BackMode)
                tw.WriteElementString("BackMode", node.BackMode.ToString());

            // Shadow style
            if (node.ShadowStyle != dnp.ShadowStyle)
                tw.WriteElementString("ShadowStyle", node.ShadowStyle.ToString());

            // Shadow color
            if (node.ShadowColor != dnp.ShadowColor)
                tw.WriteElementString("ShadowColor", node.ShadowColor.ToArgb().ToString());

            // Shadow size
            if ((node.ShadowSize.Width != dnp.ShadowSize.Width) ||
                (node.ShadowSize.Height != dnp.ShadowSize.Height))
                ShadowSizeToXML(tw, node.ShadowSize);

            // Shape family
            if (node.ShapeFamily != dnp.ShapeFamily)
                tw.WriteElementString("ShapeFamily", node.ShapeFamily.ToString());

            // Text position
            if (node.TextPosition != dnp.TextPosition)
                tw.WriteElementString("TextPosition", node.TextPosition.ToString());

            // Image position
            if (node.ImagePosition != dnp.ImagePosition)
                tw.WriteElementString("ImagePosition", node.ImagePosition.ToString());

            // GradientMode
            if (node.GradientMode != dnp.GradientMode)
                tw.WriteElementString("GradientMode", node.GradientMode.ToString());

            // Dash style
            if (node.DashStyle != dnp.DashStyle)
                tw.WriteElementString("DashStyle", node.DashStyle.ToString());

            // Thickness
            if (node.Thickness != dnp.Thickness)
                tw.WriteElementString("Thickness", XmlConvert.ToString(node.Thickness));

            // Text and image margins
            if (node.ShouldSerializeTextMargin())
                TextMarginToXML(tw, node.TextMargin);

            if (node.ShouldSerializeImageMargin())
                ImageMarginToXML(tw, node.ImageMargin);

            // Boolean attributes

            if (node.IsHitTestVisible != dnp.IsHitTestVisible)
                tw.WriteElementString("IsHitTestVisible",
                    node.IsHitTestVisible ? "True" : "False");

            if (node.IsSelectable != dnp.IsSelectable)
                tw.WriteElementString("IsSelectable", node.IsSelectable ? "True" : "False");

            if (node.IsOwnerDraw != dnp.IsOwnerDraw)
                tw.WriteElementString("IsOwnerDraw", node.IsOwnerDraw ? "True" : "False");

            if (node.IsXMoveable != dnp.IsXMoveable)
                tw.WriteElementString("IsXMoveable", node.IsXMoveable ? "True" : "False");

            if (node.IsYMoveable != dnp.IsYMoveable)
                tw.WriteElementString("IsYMoveable", node.IsYMoveable ? "True" : "False");

            if (node.IsXSizeable != dnp.IsXSizeable)
                tw.WriteElementString("IsXSizeable", node.IsXSizeable ? "True" : "False");

            if (node.IsYSizeable != dnp.IsYSizeable)
                tw.WriteElementString("IsYSizeable", node.IsYSizeable ? "True" : "False");

            if (node.IsEditable != dnp.IsEditable)
                tw.WriteElementString("IsEditable", node.IsEditable ? "True" : "False");

            if (node.IsInLinkable != dnp.IsInLinkable)
                tw.WriteElementString("IsInLinkable", node.IsInLinkable ? "True" : "False");

            if (node.IsOutLinkable != dnp.IsOutLinkable)
                tw.WriteElementString("IsOutLinkable", node.IsOutLinkable ? "True" : "False");

            if (node.IsCaptionsHilighted != dnp.IsCaptionsHilighted)
                tw.WriteElementString("IsCaptionsHilighted", node.IsCaptionsHilighted ? "True" : "False");

            // Text
            if ((node.Text != null) && (node.Text.Length > 0))
                tw.WriteElementString("Text", node.Text);

            // Tooltip
            if ((node.Tooltip != null) && (node.Tooltip.Length > 0))
                tw.WriteElementString("Tooltip", node.Tooltip);

            // Font
            if (!node.Font.Equals(dnp.Font))
                FontToXML(tw, node.Font);

            // Image
            if (node.Image != null)
                ImageToXML(tw, node.Image);

            // Pins
            if (node.ShouldSerializePins())
                PinsToXML(tw, node);

            tw.WriteEndElement();
        }

        /// <summary>
        /// Writes one Link element; Org and Dst are positions in the writer's list, which the
        /// reader turns back into nodes once every item has been read. Only properties that differ
        /// from the current LinkModel are written, and the path follows as Point children when the
        /// link has inner points or adjusted ends.
        /// </summary>
        private static void LinkToXML(XmlTextWriter tw, Link link,
            int idOrg, int idDst, int index)
        {
            Link dlp = link.AddFlow.LinkModel;

            // Example: a straight link with just its two end points and both IsAdjustOrg and
            // IsAdjustDst false gets no Point elements, so on reading it keeps whatever points it
            // has after being added between its nodes.
            tw.WriteStartElement("Link");

            // Index
            tw.WriteAttributeString("Index", XmlConvert.ToString(index));

            // Origin index
            tw.WriteAttributeString("Org", idOrg.ToString());

            // Destination index
            tw.WriteAttributeString("Dst", idDst.ToString());

            // Fill color
            if (!link.FillColor.Equals(dlp.FillColor))
                tw.WriteElementString("FillColor", link.FillColor.ToArgb().ToString());

            // Draw color
            if (!link.DrawColor.Equals(dlp.DrawColor))
                tw.WriteElementString("DrawColor", link.DrawColor.ToArgb().ToString());

            // Text color
            if (!link.TextColor.Equals(dlp.TextColor))
                tw.WriteElementString("TextColor", link.TextColor.ToArgb().ToString());

            // Style
            if (link.LineStyle != dlp.LineStyle)
                tw.WriteElementString("LineStyle", link.LineStyle.ToString());

            // Rounded corner.
            if (link.RoundedCornerSize != dlp.RoundedCornerSize)
                tw.WriteElementString("RoundedCornerSize",
                    XmlConvert.ToString(link.RoundedCornerSize));

            // Jump size.
            if (link.JumpSize != dlp.JumpSize)
                tw.WriteElementString("JumpSize", XmlConvert.ToString(link.JumpSize));

            // Back mode
            if (link.BackMode != dlp.BackMode)
                tw.WriteElementString("BackMode", link.BackMode.ToString());

            // Dash style
            if (link.DashStyle != dlp.DashStyle)
                tw.WriteElementString("DashStyle", link.DashStyle.ToString());

            // Thickness
            if (link.Thickness != dlp.Thickness)
                tw.WriteElementString("Thickness", XmlConvert.ToString(link.Thickness));

            // Shadow style
            if (link.ShadowStyle != dlp.ShadowStyle)
                tw.WriteElementString("ShadowStyle", link.ShadowStyle.ToString());

            // Shadow color
            if (link.ShadowColor != dlp.ShadowColor)
                tw.WriteElementString("ShadowColor", link.ShadowColor.ToArgb().ToString());

            // Shadow size
            if ((link.ShadowSize.Width != dlp.ShadowSize.Width) ||
                (link.ShadowSize.Height != dlp.ShadowSize.Height))
                ShadowSizeToXML(tw, link.ShadowSize);

            // Boolean attributes

            if (link.IsHitTestVisible != dlp.IsHitTestVisible)
                tw.WriteElementString("IsHitTestVisible",
                    link.IsHitTestVisible ? "True" : "False");

            if (link.IsSelectable != dlp.IsSelectable)
                tw.WriteElementString("IsSelectable", link.IsSelectable ? "True" : "False");

            if (link.IsOwnerDraw != dlp.IsOwnerDraw)
                tw.WriteElementString("IsOwnerDraw", link.IsOwnerDraw ? "True" : "False");

            if (link.IsOrientedText != dlp.IsOrientedText)
                tw.WriteElementString("IsOrientedText", link.IsOrientedText ? "True" : "False");

            if (link.IsAdjustOrg != dlp.IsAdjustOrg)
                tw.WriteElementString("IsAdjustOrg", link.IsAdjustOrg ? "True" : "False");

            if (link.IsAdjustDst != dlp.IsAdjustDst)
                tw.WriteElementString("IsAdjustDst", link.IsAdjustDst ? "True" : "False");

            if (link.IsStretchable != dlp.IsStretchable)
                tw.WriteElementString("IsStretchable", link.IsStretchable ? "True" : "False");

            if (link.IsArrowDst != dlp.IsArrowDst)
                tw.WriteElementString("IsArrowDst", link.IsArrowDst ? "True" : "False");

            if (link.IsArrowOrg != dlp.IsArrowOrg)
                tw.WriteElementString("IsArrowOrg", link.IsArrowOrg ? "True" : "False");

            if (link.IsArrowMid != dlp.IsArrowMid)
                tw.WriteElementString("IsArrowMid", link.IsArrowMid ? "True" : "False");

            if (link.IsCaptionsHilighted != dlp.IsCaptionsHilighted)
                tw.WriteElementString("IsCaptionsHilighted",
                    link.IsCaptionsHilighted ? "True" : "False");

            // Text
            if ((link.Text != null) && (link.Text.Length > 0))
                tw.WriteElementString("Text", link.Text);

            // Tooltip
            if ((link.Tooltip != null) && (link.Tooltip.Length > 0))
                tw.WriteElementString("Tooltip", link.Tooltip);

            // Font
            if (!link.Font.Equals(dlp.Font))
                FontToXML(tw, link.Font);

            // Points are not saved if they match link extreme points.
            if ((link.CountPoints() > 2) || link.IsAdjustOrg || link.IsAdjustDst)
                PointsToXML(tw, link);

            tw.WriteEndElement();
        }

        /// <summary>
        /// Writes one Caption element; Owner is the owner's position in the writer's list, or -1
        /// when there is no owner among the saved items, and the reader only sets an owner for a
        /// non-negative value.
        /// </summary>
        private static void CaptionToXML(XmlTextWriter tw, Caption caption,
            int idOwner, int index)
        {
            Caption dcp = caption.AddFlow.CaptionModel;

            tw.WriteStartElement("Caption");

            // The caption's own bounds are saved, so on reading its location and size come from
            // these attributes rather than from its owner.
            RectangleF r = caption.Bounds;

            // Index
            tw.WriteAttributeString("Index", XmlConvert.ToString(index));

            // Owner index
            tw.WriteAttributeString("Owner", idOwner.ToString());

            // Location
            tw.WriteAttributeString("Left", XmlConvert.ToString(r.Left));
            tw.WriteAttributeString("Top", XmlConvert.ToString(r.Top));

            // Size
            tw.WriteAttributeString("Width", XmlConvert.ToString(r.Width));
            tw.WriteAttributeString("Height", XmlConvert.ToString(r.Height));

            // Fill color
            if (!caption.FillColor.Equals(dcp.FillColor))
                tw.WriteElementString("FillColor", caption.FillColor.ToArgb().ToString());

            // Draw color
            if (!caption.DrawColor.Equals(dcp.DrawColor))
                tw.WriteElementString("DrawColor", caption.DrawColor.ToArgb().ToString());

            // Text color
            if (!caption.TextColor.Equals(dcp.TextColor))
                tw.WriteElementString("TextColor", caption.TextColor.ToArgb().ToString());

            // Gradient color
            if (!caption.GradientColor.Equals(dcp.GradientColor))
                tw.WriteElementString("GradientColor", caption.GradientColor.ToArgb().ToString());

            // Back mode
            if (caption.BackMode != dcp.BackMode)
                tw.WriteElementString("BackMode", caption.BackMode.ToString());

            // Shadow style
            if (caption.ShadowStyle != dcp.ShadowStyle)
                tw.WriteElementString("ShadowStyle", caption.ShadowStyle.ToString());

            // Shadow color
            if (caption.ShadowColor != dcp.ShadowColor)
                tw.WriteElementString("ShadowColor", caption.ShadowColor.ToArgb().ToString());

            // Shadow size
            if ((caption.ShadowSize.Width != dcp.ShadowSize.Width) ||
                (caption.ShadowSize.Height != dcp.ShadowSize.Height))
                ShadowSizeToXML(tw, caption.ShadowSize);

            // Shape family
            if (caption.ShapeFamily != dcp.ShapeFamily)
                tw.WriteElementString("ShapeFamily", caption.ShapeFamily.ToString());

            // Text position
            if (caption.TextPosition != dcp.TextPosition)
                tw.WriteElementString("TextPosition", caption.TextPosition.ToString());

            // Image position
            if (caption.ImagePosition != dcp.ImagePosition)
                tw.WriteElementString("ImagePosition", caption.ImagePosition.ToString());

            // GradientMode
            if (caption.GradientMode != dcp.GradientMode)
                tw.WriteElementString("GradientMode", caption.GradientMode.ToString());

            // Dash style
            if (caption.DashStyle != dcp.DashStyle)
                tw.WriteElementString("DashStyle", caption.DashStyle.ToString());

            // Thickness
            if (caption.Thickness != dcp.Thickness)
                tw.WriteElementString("Thickness", XmlConvert.ToString(caption.Thickness));

            // Text and image margins
            if (caption.ShouldSerializeTextMargin())
                TextMarginToXML(tw, caption.TextMargin);

            if (caption.ShouldSerializeImageMargin())
                ImageMarginToXML(tw, caption.ImageMargin);

            // Dock
            if (caption.Dock != dcp.Dock)
                tw.WriteElementString("Dock", caption.Dock.ToString());

            // AnchorLinkPosition
            if (caption.AnchorPositionOnLink != dcp.AnchorPositionOnLink)
                tw.WriteElementString("AnchorPositionOnLink",
                    XmlConvert.ToString(caption.AnchorPositionOnLink));

            // Boolean attributes

            if (caption.IsHitTestVisible != dcp.IsHitTestVisible)
                tw.WriteElementString("IsHitTestVisible",
                    caption.IsHitTestVisible ? "True" : "False");

            if (caption.IsSelectable != dcp.IsSelectable)
                tw.WriteElementString("IsSelectable", caption.IsSelectable ? "True" : "False");

            if (caption.IsOwnerDraw != dcp.IsOwnerDraw)
                tw.WriteElementString("IsOwnerDraw", caption.IsOwnerDraw ? "True" : "False");

            if (caption.IsXMoveable != dcp.IsXMoveable)
                tw.WriteElementString("IsXMoveable", caption.IsXMoveable ? "True" : "False");

            if (caption.IsYMoveable != dcp.IsYMoveable)
                tw.WriteElementString("IsYMoveable", caption.IsYMoveable ? "True" : "False");

            if (caption.IsXSizeable != dcp.IsXSizeable)
                tw.WriteElementString("IsXSizeable", caption.IsXSizeable ? "True" : "False");

            if (caption.IsYSizeable != dcp.IsYSizeable)
                tw.WriteElementString("IsYSizeable", caption.IsYSizeable ? "True" : "False");

            if (caption.IsEditable != dcp.IsEditable)
                tw.WriteElementString("IsEditable", caption.IsEditable ? "True" : "False");

            // Text
            if ((caption.Text != null) && (caption.Text.Length > 0))
                tw.WriteElementString("Text", caption.Text);

            // Tooltip
            if ((caption.Tooltip != null) && (caption.Tooltip.Length > 0))
                tw.WriteElementString("Tooltip", caption.Tooltip);

            // Font
            if (!caption.Font.Equals(dcp.Font))
                FontToXML(tw, caption.Font);

            // Image
            if (caption.Image != null)
                ImageToXML(tw, caption.Image);

            tw.WriteEndElement();
        }

        /// <summary>
        /// Writes the link's points as Point elements: the first point only when IsAdjustOrg is
        /// set, every inner point, and the last point only when IsAdjustDst is set. The reader
        /// applies the same rule to know which indices the saved list covers. Example: five points
        /// with IsAdjustOrg true and IsAdjustDst false give four Point elements, points 0 to 3.
        /// </summary>
        private static void PointsToXML(XmlTextWriter tw, Link link)
        {
            if (link.IsAdjustOrg)
            {
                tw.WriteStartElement("Point");

                PointF ptOrg = link.Points[0];

                tw.WriteAttributeString("X", XmlConvert.ToString(ptOrg.X));
                tw.WriteAttributeString("Y", XmlConvert.ToString(ptOrg.Y));

                tw.WriteEndElement();
            }

            // Starts at 1 and stops before Count - 1 so the two end points are never written by
            // this loop; with only two points it does not run.
            for (int i = 1; i < link.Points.Count - 1; i++)
            {
                tw.WriteStartElement("Point");

                PointF pt = link.Points[i];

                tw.WriteAttributeString("X", XmlConvert.ToString(pt.X));
                tw.WriteAttributeString("Y", XmlConvert.ToString(pt.Y));

                tw.WriteEndElement();
            }

            if (link.IsAdjustDst)
            {
                tw.WriteStartElement("Point");

                PointF ptDst = link.Points[link.Points.Count - 1];

                tw.WriteAttributeString("X", XmlConvert.ToString(ptDst.X));
                tw.WriteAttributeString("Y", XmlConvert.ToString(ptDst.Y));

                tw.WriteEndElement();
            }
        }

        /// <summary>
        /// Writes each pin as a Pin element with X then Y; the reader takes them by attribute
        /// position 0 and 1, so that order has to stay.
        /// </summary>
        private static void PinsToXML(XmlTextWriter tw, Node node)
        {
            for (int i = 0; i < node.Pins.Count; i++)
            {
                tw.WriteStartElement("Pin");

                PointF pin = node.Pins[i];
                tw.WriteAttributeString("X", XmlConvert.ToString(pin.X));
                tw.WriteAttributeString("Y", XmlConvert.ToString(pin.Y));

                tw.WriteEndElement();
            }
        }

        /// <summary>
        /// Node used only while loading: it is constructed with the temporary node model and keeps
        /// the pins read for it until the node is added, when a non-empty list becomes its Pins.
        /// </summary>
        private class MyNode : Node
        {
            /// <summary>
            /// Filled by Pin elements while the state is Node; when it stays empty the node's Pins
            /// are not replaced.
            /// </summary>
            internal List<PointF> pins = new List<PointF>();

            /// <summary>
            /// Starts with zero bounds and empty text; the Node element's Left, Top, Width and
            /// Height attributes set Location and Size right after construction.
            /// </summary>
            internal MyNode(Node dn)
                : base(0f, 0f, 0f, 0f, "", dn)
            {}
        }

        /// <summary>
        /// Link used only while loading: it has no nodes when constructed and keeps the saved node
        /// positions and points until every item has been read.
        /// </summary>
        private class MyLink : Link
        {
            /// <summary>
            /// Positions in the loader's items list, not counts of nodes; they must land on Node
            /// entries or the casts in XMLToFlow2 throw.
            /// </summary>
            internal int orgIndex;
            internal int dstIndex;
            /// <summary>
            /// The saved Point values in file order, applied only after the link has been added
            /// between its nodes.
            /// </summary>
            internal List<PointF> points = new List<PointF>();

            private MyLink():base()
            {}

            /// <summary>
            /// Origin and destination are null until the link loop sets Org and Dst from orgIndex
            /// and dstIndex.
            /// </summary>
            internal MyLink(Link dl)
                : base(null, null, null, dl)
            {}
        }

        /// <summary>
        /// Caption used only while loading; its owner is resolved from ownerIndex once every item
        /// exists.
        /// </summary>
        private class MyCaption : Caption
        {
            /// <summary>
            /// A negative value means no owner; otherwise it is a position in the items list and
            /// may point at a node or a link.
            /// </summary>
            internal int ownerIndex;

            private MyCaption() : base()
            {}

            /// <summary>
            /// Starts with zero bounds, empty text and no owner; the Caption element's attributes
            /// fill the bounds immediately.
            /// </summary>
            internal MyCaption(Caption dc)
                : base(0f, 0f, 0f, 0f, "", null, dc)
            {}
        }

        /// <summary>
        /// Size names stored in old ArrowDst, ArrowOrg and ArrowMid elements; GetArrow uses the
        /// ordinal plus 1 as a multiplier, so VerySmall through Large give 1 to 4.
        /// </summary>
        private enum ArrowSize
        {
            VerySmall,
            Small,
            Medium,
            Large
        }

        /// <summary>
        /// Angle names from the same arrow elements; GetArrow maps them to 15, 30 and 45 degrees.
        /// </summary>
        private enum ArrowAngle
        {
            deg15,
            deg30,
            deg45
        }

        // Jump style removed from version 2.06
        private enum Jump
        {
            /// <summary>
            /// Of the three values only None has an effect when read: it sets the jump size to 0.
            /// </summary>
            None,
            Arc,
            Break
        }

        /// <summary>
        /// Tells the reader which object receives the next property element: one of the three
        /// temporary models, or the item whose element was opened last. It changes only on the
        /// AddFlow, model and item elements, so property elements keep going to the last opened
        /// object until another of those appears.
        /// </summary>
        private enum LoadState
        {
            Initial,
            AddFlow,
            NodeModel,
            LinkModel,
            CaptionModel,
            Node,
            Link,
            Caption
        }

        /// <summary>
        /// Reads the stream in one forward pass. Temporary models collect the NodeModel, LinkModel
        /// and CaptionModel values; each Node, Link or Caption element creates a loader object
        /// constructed with the temporary model of its kind and appended to items, and the property
        /// elements that follow fill it in. Nothing is added to addflow until the stream ends; then
        /// nodes, links and captions are added in that order, references are resolved by position,
        /// z-order is set from position, and the models are assigned only when acceptDefaultValues
        /// is true.
        /// </summary>
        private static void XMLToFlow2(XmlTextReader tr, AddFlow addflow,
            bool isSelected, bool acceptDefaultValues)
        {
            // Temporal values
            Node tempNode = new Node(0, 0, 0, 0, null, addflow);
            // A fresh Link and Caption act as the link and caption models when the stream has no
            // LinkModel or CaptionModel element.
            Link tempLink = new Link();
            Caption tempCaption = new Caption();

            // Temporal elements to re-create the links.
            MyNode newNode = null;
            // The items whose elements were opened last; in Node, Link or Caption state every
            // property element writes to the matching one of these.
            MyLink newLink = null;
            MyCaption newCaption = null;
            // Every loaded item in document order; a position in this list equals the index the
            // writer gave the item, and it is what Org, Dst, Owner and the z-order refer to.
            List<Item> items = new List<Item>();
            
            // Until the root or a model element is read the state is Initial, and property
            // elements seen then match no state case and are dropped.
            LoadState state = LoadState.Initial;

            // Until a Version element is read, the version is the running product's and the
            // old-format rules are off. images gathers old-format images in reading order so that
            // ImageIndex can pick one by position; ModernFormat stays true unless Version marks an
            // old format or a Gradient element holds something other than True.
            string version = addflow.ProductVersion;
            bool OldFormat = false;

            // There are two formats to load gradient.
            // Try to determine if the (older) format is being used.
            List<Image> images = new List<Image>();
            // True until a value of Gradient is read.
            bool ModernFormat = true;

            // Read visits every node of the stream; cases that call ReadElementString also consume
            // the element's text and end tag, while elements read only through their attributes
            // leave the reader on the start tag for the next Read.
            while (tr.Read())
            {
                // Text, whitespace, comments, end tags and the XML declaration are all skipped;
                // only element nodes are dispatched by name.
                if ((tr.NodeType != XmlNodeType.Element))
                    continue;

                // Names without a case are ignored. Many cases accept an older and a current name
                // for the same property, for example DrawWidth for Thickness or LabelEdit for
                // IsEditable.
                switch (tr.Name)
                {
                    case "AddFlow":
                        state = LoadState.AddFlow;
                        XmlConvert.ToInt32(tr.GetAttribute(0));
                        XmlConvert.ToInt32(tr.GetAttribute(1));
                        break;
                    case "Version":
                        // The first character of the version decides the format: 1 or 2 means old
                        // format, anything else the current one. Example: a version beginning with
                        // 2 sets OldFormat true and ModernFormat false, so node gradient colors
                        // are then copied from fill colors after every element and Image elements
                        // go to the images list.
                        version = tr.ReadElementString();
                        switch (version.Substring(0, 1))
                        {
                            case "1":
                                OldFormat = true;
                                break;
                            case "2":
                                OldFormat = true;
                                break;
                            default:
                                OldFormat = false;
                                break;
                        }
                        // ModernFormat is reset from the version each time a Version element is
                        // read; a later Gradient element can still change it.
                        ModernFormat = !OldFormat;
                        break;
                    // DefaultNode and DefaultLink are older names for the model elements and
                    // switch to the same states.
                    case "NodeModel":
                    case "DefaultNode":
                        state = LoadState.NodeModel;
                        break;
                    case "LinkModel":
                    case "DefaultLink":
                        state = LoadState.LinkModel;
                        break;
                    case "CaptionModel":
                        state = LoadState.CaptionModel;
                        break;
                    // Each item element opens a new loader object constructed with the temporary
                    // model as read so far, so model elements have to come before the items for
                    // their values to apply.
                    case "Node":
                        state = LoadState.Node;
                        // newNode now points at this node; the earlier ones stay reachable only
                        // through items.
                        newNode = new MyNode(tempNode);
                        if (tr.AttributeCount == 5)
                            XmlConvert.ToInt32(tr.GetAttribute("Index"));
                        // Location and size come from the named attributes NodeToXML writes; a
                        // missing one makes the float conversion fail with an exception and ends
                        // the load.
                        newNode.Location = new PointF(
                            XmlConvert.ToSingle(tr.GetAttribute("Left")),
                            XmlConvert.ToSingle(tr.GetAttribute("Top")));
                        newNode.Size = new SizeF(
                            XmlConvert.ToSingle(tr.GetAttribute("Width")),
                            XmlConvert.ToSingle(tr.GetAttribute("Height")));
                        // Appended in document order, which is the order the writer numbered its
                        // items in.
                        items.Add(newNode);
                        break;
                    case "Link":
                        state = LoadState.Link;
                        newLink = new MyLink(tempLink);
                        if (tr.AttributeCount == 3)
                            XmlConvert.ToInt32(tr.GetAttribute("Index"));
                        // Only the positions are kept here because the end nodes may appear later
                        // in the file; they are resolved after the stream ends.
                        newLink.orgIndex = XmlConvert.ToInt32(tr.GetAttribute("Org"));
                        newLink.dstIndex = XmlConvert.ToInt32(tr.GetAttribute("Dst"));
                        items.Add(newLink);
                        break;
                    case "Caption":
                        state = LoadState.Caption;
                        newCaption = new MyCaption(tempCaption);
                        if (tr.AttributeCount == 2)
                            XmlConvert.ToInt32(tr.GetAttribute("Index"));
                        // The owner is kept as a position for the same reason; -1 means the
                        // caption has no owner.
                        newCaption.ownerIndex = XmlConvert.ToInt32(tr.GetAttribute("Owner"));
                        newCaption.Location = new PointF(
                            XmlConvert.ToSingle(tr.GetAttribute("Left")),
                            XmlConvert.ToSingle(tr.GetAttribute("Top")));
                        newCaption.Size = new SizeF(
                            XmlConvert.ToSingle(tr.GetAttribute("Width")),
                            XmlConvert.ToSingle(tr.GetAttribute("Height")));
                        items.Add(newCaption);
                        break;
                    // Pin coordinates are taken by attribute position, X then Y. Pins inside a
                    // Node element go to that node's private list, pins inside NodeModel go
                    // straight to the model's Pins, and pins in any other state are dropped.
                    case "Pin":
                        switch (state)
                        {
                            case LoadState.NodeModel:
                                float xpin1 = XmlConvert.ToSingle(tr.GetAttribute(0));
                                float ypin1 = XmlConvert.ToSingle(tr.GetAttribute(1));
                                if (tempNode.Pins == null)
                                    tempNode.Pins = new List<PointF>();
                                tempNode.Pins.Add(new PointF(xpin1, ypin1));
                                break;
                            case LoadState.Node:
                                float xpin2 = XmlConvert.ToSingle(tr.GetAttribute(0));
                                float ypin2 = XmlConvert.ToSingle(tr.GetAttribute(1));
                                if (newNode.Pins == null)
                                    newNode.Pins = new List<PointF>();
                                newNode.pins.Add(new PointF(xpin2, ypin2));
                                break;
                        }
                        break;
                    case "Font":
                        // XMLToFont takes the Font element's attributes by position, so it depends
                        // on the order FontToXML writes them; the font then goes to whichever
                        // object the state names.
                        Font font = XMLToFont(tr);
                        switch (state)
                        {
                            case LoadState.NodeModel:
                                tempNode.Font = font;
                                break;
                            case LoadState.LinkModel:
                                tempLink.Font = font;
                                break;
                            case LoadState.CaptionModel:
                                tempCaption.Font = font;
                                break;
                            case LoadState.Node:
                                newNode.Font = font;
                                break;
                            case LoadState.Link:
                                newLink.Font = font;
                                break;
                            case LoadState.Caption:
                                newCaption.Font = font;
                                break;
                        }
                        break;
                    case "DrawColor":
                        // The element text is the signed integer from Color.ToArgb; for example
                        // -16777216 gives opaque black.
                        Color colorline = Color.FromArgb(
                            XmlConvert.ToInt32(tr.ReadElementString()));
                        switch (state)
                        {
                            case LoadState.NodeModel:
                                tempNode.DrawColor = colorline;
                                break;
                            case LoadState.LinkModel:
                                tempLink.DrawColor = colorline;
                                break;
                            case LoadState.CaptionModel:
                                tempCaption.DrawColor = colorline;
                                break;
                            case LoadState.Node:
                                newNode.DrawColor = colorline;
                                break;
                            case LoadState.Link:
                                newLink.DrawColor = colorline;
                                break;
                            case LoadState.Caption:
                                newCaption.DrawColor = colorline;
                                break;
                        }
                        break;
                    case "TextColor":
                        Color colortext = Color.FromArgb(XmlConvert.ToInt32(tr.ReadElementString()));
                        switch (state)
                        {
                            case LoadState.NodeModel:
                                tempNode.TextColor = colortext;
                                break;
                            case LoadState.LinkModel:
                                tempLink.TextColor = colortext;
                                break;
                            case LoadState.CaptionModel:
                                tempCaption.TextColor = colortext;
                                break;
                            case LoadState.Node:
                                newNode.TextColor = colortext;
                                break;
                            case LoadState.Link:
                                newLink.TextColor = colortext;
                                break;
                            case LoadState.Caption:
                                newCaption.TextColor = colortext;
                                break;
                        }
                        break;
                    case "FillColor":
                        Color colorfill = Color.FromArgb(XmlConvert.ToInt32(tr.ReadElementString()));
                        switch (state)
                        {
                            case LoadState.NodeModel:
                                tempNode.FillColor = colorfill;
                                break;
                            case LoadState.LinkModel:
                                tempLink.FillColor = colorfill;
                                break;
                            case LoadState.CaptionModel:
                                tempCaption.FillColor = colorfill;
                                break;
                            case LoadState.Node:
                                newNode.FillColor = colorfill;
                                break;
                            case LoadState.Link:
                                newLink.FillColor = colorfill;
                                break;
                            case LoadState.Caption:
                                newCaption.FillColor = colorfill;
                                break;
                        }
                        break;
                    case "GradientColor":
                        Color colorgradient = Color.FromArgb(
                            XmlConvert.ToInt32(tr.ReadElementString()));
                        // Links have no gradient color, so in Link or LinkModel state the value is
                        // read and dropped.
                        switch (state)
                        {
                            case LoadState.NodeModel:
                                tempNode.GradientColor = colorgradient;
                                break;
                            case LoadState.CaptionModel:
                                tempCaption.GradientColor = colorgradient;
                                break;
                            case LoadState.Node:
                                newNode.GradientColor = colorgradient;
                                break;
                            case LoadState.Caption:
                                newCaption.GradientColor = colorgradient;
                                break;
                        }
                        break;
                    case "Point":
                        // Point elements outside a Link element are ignored; inside one they are
                        // collected in file order and applied after the link has been added.
                        if (state != LoadState.Link)
                            break;
                        float x = XmlConvert.ToSingle(tr.GetAttribute(0));
                        float y = XmlConvert.ToSingle(tr.GetAttribute(1));
                        newLink.points.Add(new PointF(x, y));
                        break;
                    case "DashStyle":
                        // Enum.Parse is called with ignoreCase false, so the text must be an exact
                        // member name such as Dash; an unknown name throws ArgumentException and
                        // stops the load.
                        DashStyle dash =
                            (DashStyle)Enum.Parse(typeof(DashStyle), tr.ReadElementString(), false);
                        switch (state)
                        {
                            case LoadState.NodeModel:
                                tempNode.DashStyle = dash;
                                break;
                            case LoadState.LinkModel:
                                tempLink.DashStyle = dash;
                                break;
                            case LoadState.CaptionModel:
                                tempCaption.DashStyle = dash;
                                break;
                            case LoadState.Node:
                                newNode.DashStyle = dash;
                                break;
                            case LoadState.Link:
                                newLink.DashStyle = dash;
                                break;
                            case LoadState.Caption:
                                newCaption.DashStyle = dash;
                                break;
                        }
                        break;
                    // DrawWidth is the older name for Thickness; both are parsed as a float in
                    // invariant format.
                    case "Thickness":
                    case "DrawWidth":
                        float thickness = XmlConvert.ToSingle(tr.ReadElementString());
                        switch (state)
                        {
                            case LoadState.NodeModel:
                                tempNode.Thickness = thickness;
                                break;
                            case LoadState.LinkModel:
                                tempLink.Thickness = thickness;
                                break;
                            case LoadState.CaptionModel:
                                tempCaption.Thickness = thickness;
                                break;
                            case LoadState.Node:
                                newNode.Thickness = thickness;
                                break;
                            case LoadState.Link:
                                newLink.Thickness = thickness;
                                break;
                            case LoadState.Caption:
                                newCaption.Thickness = thickness;
                                break;
                        }
                        break;
                    case "BackMode":
                        BackMode back =
                            (BackMode)Enum.Parse(typeof(BackMode), tr.ReadElementString(), false);
                        switch (state)
                        {
                            case LoadState.NodeModel:
                                tempNode.BackMode = back;
                                break;
                            case LoadState.LinkModel:
                                tempLink.BackMode = back;
                                break;
                            case LoadState.CaptionModel:
                                tempCaption.BackMode = back;
                                break;
                            case LoadState.Node:
                                newNode.BackMode = back;
                                break;
                            case LoadState.Link:
                                newLink.BackMode = back;
                                break;
                            case LoadState.Caption:
                                newCaption.BackMode = back;
                                break;
                        }
                        break;
                    // Shape family applies only to nodes and captions; in link states the value is
                    // read and dropped.
                    case "ShapeFamily":
                        ShapeFamily shape =
                            (ShapeFamily)Enum.Parse(typeof(ShapeFamily), tr.ReadElementString(), false);
                        switch (state)
                        {
                            case LoadState.NodeModel:
                                tempNode.ShapeFamily = shape;
                                break;
                            case LoadState.CaptionModel:
                                tempCaption.ShapeFamily = shape;
                                break;
                            case LoadState.Node:
                                newNode.ShapeFamily = shape;
                                break;
                            case LoadState.Caption:
                                newCaption.ShapeFamily = shape;
                                break;
                        }
                        break;
                    case "ShadowStyle":
                        ShadowStyle shadow =
                            (ShadowStyle)Enum.Parse(typeof(ShadowStyle), tr.ReadElementString(), false);
                        switch (state)
                        {
                            case LoadState.NodeModel:
                                tempNode.ShadowStyle = shadow;
                                break;
                            case LoadState.LinkModel:
                                tempLink.ShadowStyle = shadow;
                                break;
                            case LoadState.CaptionModel:
                                tempCaption.ShadowStyle = shadow;
                                break;
                            case LoadState.Node:
                                newNode.ShadowStyle = shadow;
                                break;
                            case LoadState.Link:
                                newLink.ShadowStyle = shadow;
                                break;
                            case LoadState.Caption:
                                newCaption.ShadowStyle = shadow;
                                break;
                        }
                        break;
                    case "ShadowColor":
                        Color shadowColor = Color.FromArgb(
                            XmlConvert.ToInt32(tr.ReadElementString()));
                        switch (state)
                        {
                            case LoadState.NodeModel:
                                tempNode.ShadowColor = shadowColor;
                                break;
                            case LoadState.LinkModel:
                                tempLink.ShadowColor = shadowColor;
                                break;
                            case LoadState.CaptionModel:
                                tempCaption.ShadowColor = shadowColor;
                                break;
                            case LoadState.Node:
                                newNode.ShadowColor = shadowColor;
                                break;
                            case LoadState.Link:
                                newLink.ShadowColor = shadowColor;
                                break;
                            case LoadState.Caption:
                                newCaption.ShadowColor = shadowColor;
                                break;
                        }
                        break;
                    // ShadowSize is read from its Width and Height attributes, so the reader stays
                    // on the element and the next Read moves past it.
                    case "ShadowSize":
                        Size shadowSize = XMLToShadowSize(tr);
                        switch (state)
                        {
                            case LoadState.NodeModel:
                                tempNode.ShadowSize = shadowSize;
                                break;
                            case LoadState.LinkModel:
                                tempLink.ShadowSize = shadowSize;
                                break;
                            case LoadState.CaptionModel:
                                tempCaption.ShadowSize = shadowSize;
                                break;
                            case LoadState.Node:
                                newNode.ShadowSize = shadowSize;
                                break;
                            case LoadState.Link:
                                newLink.ShadowSize = shadowSize;
                                break;
                            case LoadState.Caption:
                                newCaption.ShadowSize = shadowSize;
                                break;
                        }
                        break;
                    case "Alignment":
                    case "TextPosition":
                        // Older files used names such as LeftJustifyTOP; these are renamed to the
                        // current TextPosition names before parsing, and any other value is parsed
                        // as it stands. Example: CenterBOTTOM becomes CenterBottom, while
                        // CenterBottom passes through unchanged.
                        string sTextPosition = tr.ReadElementString();
                        switch (sTextPosition)
                        {
                            case "LeftJustifyTOP":
                                sTextPosition = "LeftTop";
                                break;
                            case "LeftJustifyMIDDLE":
                                sTextPosition = "LeftMiddle";
                                break;
                            case "LeftJustifyBOTTOM":
                                sTextPosition = "LeftBottom";
                                break;
                            case "RightJustifyTOP":
                                sTextPosition = "RightTop";
                                break;
                            case "RightJustifyMIDDLE":
                                sTextPosition = "RightMiddle";
                                break;
                            case "RightJustifyBOTTOM":
                                sTextPosition = "RightBottom";
                                break;
                            case "CenterTOP":
                                sTextPosition = "CenterTop";
                                break;
                            case "CenterMIDDLE":
                                sTextPosition = "CenterMiddle";
                                break;
                            case "CenterBOTTOM":
                                sTextPosition = "CenterBottom";
                                break;
                        }
                        TextPosition textpos =
                            (TextPosition)Enum.Parse(typeof(TextPosition), sTextPosition, false);
                        switch (state)
                        {
                            case LoadState.NodeModel:
                                tempNode.TextPosition = textpos;
                                break;
                            case LoadState.CaptionModel:
                                tempCaption.TextPosition = textpos;
                                break;
                            case LoadState.Node:
                                newNode.TextPosition = textpos;
                                break;
                            case LoadState.Caption:
                                newCaption.TextPosition = textpos;
                                break;
                        }
                        break;
                    case "ImagePosition":
                        string sImagePosition = tr.ReadElementString();
                        // These two values are skipped before parsing, so the item keeps the image
                        // position it got from its model.
                        if ((sImagePosition == "RelativeToText") ||
                            (sImagePosition == "Custom"))
                            break;
                        ImagePosition imgpos =
                            (ImagePosition)Enum.Parse(typeof(ImagePosition), sImagePosition, false);
                        switch (state)
                        {
                            case LoadState.NodeModel:
                                tempNode.ImagePosition = imgpos;
                                break;
                            case LoadState.CaptionModel:
                                tempCaption.ImagePosition = imgpos;
                                break;
                            case LoadState.Node:
                                newNode.ImagePosition = imgpos;
                                break;
                            case LoadState.Caption:
                                newCaption.ImagePosition = imgpos;
                                break;
                        }
                        break;
                    // Dock and AnchorPositionOnLink exist only on captions and the caption model;
                    // in other states the value is read and dropped.
                    case "Dock":
                        DockStyle dock =
                            (DockStyle)Enum.Parse(typeof(DockStyle), tr.ReadElementString(), false);
                        switch (state)
                        {
                            case LoadState.CaptionModel:
                                tempCaption.Dock = dock;
                                break;
                            case LoadState.Caption:
                                newCaption.Dock = dock;
                                break;
                        }
                        break;
                    case "AnchorPositionOnLink":
                        float anchorpos = XmlConvert.ToSingle(tr.ReadElementString());
                        switch (state)
                        {
                            case LoadState.CaptionModel:
                                tempCaption.AnchorPositionOnLink = anchorpos;
                                break;
                            case LoadState.Caption:
                                newCaption.AnchorPositionOnLink = anchorpos;
                                break;
                        }
                        break;
                    // XMLToTextMargin treats a missing side as 0, while XMLToImageMargin needs all
                    // four attributes.
                    case "TextMargin":
                        Padding textmargin = XMLToTextMargin(tr);
                        switch (state)
                        {
                            case LoadState.NodeModel:
                                tempNode.TextMargin = textmargin;
                                break;
                            case LoadState.CaptionModel:
                                tempCaption.TextMargin = textmargin;
                                break;
                            case LoadState.Node:
                                newNode.TextMargin = textmargin;
                                break;
                            case LoadState.Caption:
                                newCaption.TextMargin = textmargin;
                                break;
                        }
                        break;
                    case "ImageMargin":
                        Padding imagemargin = XMLToImageMargin(tr);
                        switch (state)
                        {
                            case LoadState.NodeModel:
                                tempNode.ImageMargin = imagemargin;
                                break;
                            case LoadState.CaptionModel:
                                tempCaption.ImageMargin = imagemargin;
                                break;
                            case LoadState.Node:
                                newNode.ImageMargin = imagemargin;
                                break;
                            case LoadState.Caption:
                                newCaption.ImageMargin = imagemargin;
                                break;
                        }
                        break;
                    case "GradientMode":
                        LinearGradientMode grad =
                            (LinearGradientMode)Enum.Parse(typeof(LinearGradientMode), tr.ReadElementString(), false);
                        switch (state)
                        {
                            case LoadState.NodeModel:
                                tempNode.GradientMode = grad;
                                break;
                            case LoadState.CaptionModel:
                                tempCaption.GradientMode = grad;
                                break;
                            case LoadState.Node:
                                newNode.GradientMode = grad;
                                break;
                            case LoadState.Caption:
                                newCaption.GradientMode = grad;
                                break;
                        }
                        break;
                    // Line style applies only to links and the link model; in other states the
                    // value is read and dropped.
                    case "LineStyle":
                        LineStyle line =
                            (LineStyle)Enum.Parse(typeof(LineStyle), tr.ReadElementString(), false);
                        if (state == LoadState.LinkModel)
                            tempLink.LineStyle = line;
                        else if (state == LoadState.Link)
                            newLink.LineStyle = line;
                        else
                            break;
                        break;
                    case "RoundedCornerSize":
                        float roundedangles = XmlConvert.ToSingle(tr.ReadElementString());
                        if (state == LoadState.Link)
                        {
                            newLink.RoundedCornerSize = roundedangles;
                        }
                        else if (state == LoadState.LinkModel)
                        {
                            tempLink.RoundedCornerSize = roundedangles;
                        }
                        else
                            break;
                        break;
                    case "JumpSize":
                        float jumpsize = XmlConvert.ToSingle(tr.ReadElementString());
                        if (state == LoadState.Link)
                        {
                            newLink.JumpSize = jumpsize;
                        }
                        else if (state == LoadState.LinkModel)
                        {
                            tempLink.JumpSize = jumpsize;
                        }
                        else
                            break;
                        break;
                    // Attribute Jump removed from version 2.06
                    case "Jump":
                        // The old Jump setting maps onto JumpSize: None sets it to 0, while Arc or
                        // Break keep whatever came from the model or a JumpSize element.
                        Jump jump =
                            (Jump)Enum.Parse(typeof(Jump), tr.ReadElementString(), false);
                        if (jump != Jump.None)
                            break;
                        if (state == LoadState.Link)
                        {
                            newLink.JumpSize = 0;
                            break;
                        }
                        if (state == LoadState.LinkModel)
                        {
                            tempLink.JumpSize = 0;
                            break;
                        }
                        break;
                    case "IsHitTestVisible":
                        // Only the exact text True gives true; any other text, including true in
                        // lower case, gives false.
                        bool ishittable = tr.ReadElementString() == "True";
                        switch (state)
                        {
                            case LoadState.NodeModel:
                                tempNode.IsHitTestVisible = ishittable;
                                break;
                            case LoadState.LinkModel:
                                tempLink.IsHitTestVisible = ishittable;
                                break;
                            case LoadState.CaptionModel:
                                tempCaption.IsHitTestVisible = ishittable;
                                break;
                            case LoadState.Node:
                                newNode.IsHitTestVisible = ishittable;
                                break;
                            case LoadState.Link:
                                newLink.IsHitTestVisible = ishittable;
                                break;
                            case LoadState.Caption:
                                newCaption.IsHitTestVisible = ishittable;
                                break;
                        }
                        break;
                    // Selectable, OwnerDraw, XMoveable and the other older names map onto the
                    // current Is properties.
                    case "IsSelectable":
                    case "Selectable":
                        bool isselectable = tr.ReadElementString() == "True";
                        switch (state)
                        {
                            case LoadState.NodeModel:
                                tempNode.IsSelectable = isselectable;
                                break;
                            case LoadState.LinkModel:
                                tempLink.IsSelectable = isselectable;
                                break;
                            case LoadState.CaptionModel:
                                tempCaption.IsSelectable = isselectable;
                                break;
                            case LoadState.Node:
                                newNode.IsSelectable = isselectable;
                                break;
                            case LoadState.Link:
                                newLink.IsSelectable = isselectable;
                                break;
                            case LoadState.Caption:
                                newCaption.IsSelectable = isselectable;
                                break;
                        }
                        break;
                    case "IsOwnerDraw":
                    case "OwnerDraw":
                        bool isownerdraw = tr.ReadElementString() == "True";
                        switch (state)
                        {
                            case LoadState.NodeModel:
                                tempNode.IsOwnerDraw = isownerdraw;
                                break;
                            case LoadState.LinkModel:
                                tempLink.IsOwnerDraw = isownerdraw;
                                break;
                            case LoadState.CaptionModel:
                                tempCaption.IsOwnerDraw = isownerdraw;
                                break;
                            case LoadState.Node:
                                newNode.IsOwnerDraw = isownerdraw;
                                break;
                            case LoadState.Link:
                                newLink.IsOwnerDraw = isownerdraw;
                                break;
                            case LoadState.Caption:
                                newCaption.IsOwnerDraw = isownerdraw;
                                break;
                        }
                        break;
                    // Captions have no IsCaptionsHilighted value, so in caption states the flag is
                    // read and dropped.
                    case "IsCaptionsHilighted":
                        bool iscaptionshilighted = tr.ReadElementString() == "True";
                        switch (state)
                        {
                            case LoadState.NodeModel:
                                tempNode.IsCaptionsHilighted = iscaptionshilighted;
                                break;
                            case LoadState.LinkModel:
                                tempLink.IsCaptionsHilighted = iscaptionshilighted;
                                break;
                            case LoadState.Node:
                                newNode.IsCaptionsHilighted = iscaptionshilighted;
                                break;
                            case LoadState.Link:
                                newLink.IsCaptionsHilighted = iscaptionshilighted;
                                break;
                        }
                        break;
                    case "IsXMoveable":
                    case "XMoveable":
                        bool isxmoveable = tr.ReadElementString() == "True";
                        switch (state)
                        {
                            case LoadState.NodeModel:
                                tempNode.IsXMoveable = isxmoveable;
                                break;
                            case LoadState.CaptionModel:
                                tempCaption.IsXMoveable = isxmoveable;
                                break;
                            case LoadState.Node:
                                newNode.IsXMoveable = isxmoveable;
                                break;
                            case LoadState.Caption:
                                newCaption.IsXMoveable = isxmoveable;
                                break;
                        }
                        break;
                    case "IsYMoveable":
                    case "YMoveable":
                        bool isymoveable = tr.ReadElementString() == "True";
                        switch (state)
                        {
                            case LoadState.NodeModel:
                                tempNode.IsYMoveable = isymoveable;
                                break;
                            case LoadState.CaptionModel:
                                tempCaption.IsYMoveable = isymoveable;
                                break;
                            case LoadState.Node:
                                newNode.IsYMoveable = isymoveable;
                                break;
                            case LoadState.Caption:
                                newCaption.IsYMoveable = isymoveable;
                                break;
                        }
                        break;
                    case "IsXSizeable":
                    case "XSizeable":
                        bool isxsize = tr.ReadElementString() == "True";
                        switch (state)
                        {
                            case LoadState.NodeModel:
                                tempNode.IsXSizeable = isxsize;
                                break;
                            case LoadState.CaptionModel:
                                tempCaption.IsXSizeable = isxsize;
                                break;
                            case LoadState.Node:
                                newNode.IsXSizeable = isxsize;
                                break;
                            case LoadState.Caption:
                                newCaption.IsXSizeable = isxsize;
                                break;
                        }
                        break;
                    case "IsYSizeable":
                    case "YSizeable":
                        bool isysize = tr.ReadElementString() == "True";
                        switch (state)
                        {
                            case LoadState.NodeModel:
                                tempNode.IsYSizeable = isysize;
                                break;
                            case LoadState.CaptionModel:
                                tempCaption.IsYSizeable = isysize;
                                break;
                            case LoadState.Node:
                                newNode.IsYSizeable = isysize;
                                break;
                            case LoadState.Caption:
                                newCaption.IsYSizeable = isysize;
                                break;
                        }
                        break;
                    case "IsEditable":
                    case "LabelEdit":
                        bool iseditable = tr.ReadElementString() == "True";
                        switch (state)
                        {
                            case LoadState.NodeModel:
                                tempNode.IsEditable = iseditable;
                                break;
                            case LoadState.CaptionModel:
                                tempCaption.IsEditable = iseditable;
                                break;
                            case LoadState.Node:
                                newNode.IsEditable = iseditable;
                                break;
                            case LoadState.Caption:
                                newCaption.IsEditable = iseditable;
                                break;
                        }
                        break;
                    // The linkable flags exist only on nodes and the node model.
                    case "IsInLinkable":
                    case "InLinkable":
                        bool isInLinkable = tr.ReadElementString() == "True";
                        if (state == LoadState.Node)
                            newNode.IsInLinkable = isInLinkable;
                        else if (state == LoadState.NodeModel)
                            tempNode.IsInLinkable = isInLinkable;
                        break;
                    case "IsOutLinkable":
                    case "OutLinkable":
                        bool isOutLinkable = tr.ReadElementString() == "True";
                        if (state == LoadState.Node)
                            newNode.IsOutLinkable = isOutLinkable;
                        else if (state == LoadState.NodeModel)
                            tempNode.IsOutLinkable = isOutLinkable;
                        break;
                    // Boolean values changed in version 2.06
                    case "IsAdjustDst":
                    // The adjust, oriented-text, stretch and arrow flags apply only to links and
                    // the link model.
                    case "AdjustDst":
                        bool isadjustdst = tr.ReadElementString() == "True";
                        if (state == LoadState.Link)
                            newLink.IsAdjustDst = isadjustdst;
                        else if (state == LoadState.LinkModel)
                            tempLink.IsAdjustDst = isadjustdst;
                        break;
                    case "IsAdjustOrg":
                    case "AdjustOrg":
                        bool isadjustorg = tr.ReadElementString() == "True";
                        if (state == LoadState.Link)
                            newLink.IsAdjustOrg = isadjustorg;
                        else if (state == LoadState.LinkModel)
                            tempLink.IsAdjustOrg = isadjustorg;
                        break;
                    case "IsOrientedText":
                    case "OrientedText":
                        bool isorientedtext = tr.ReadElementString() == "True";
                        if (state == LoadState.Link)
                            newLink.IsOrientedText = isorientedtext;
                        else if (state == LoadState.LinkModel)
                            tempLink.IsOrientedText = isorientedtext;
                        break;
                    case "IsStretchable":
                    case "Stretchable":
                        bool isstretchable = tr.ReadElementString() == "True";
                        if (state == LoadState.Link)
                            newLink.IsStretchable = isstretchable;
                        else if (state == LoadState.LinkModel)
                            tempLink.IsStretchable = isstretchable;
                        break;
                    case "IsArrowDst":
                        bool isarrowdst = tr.ReadElementString() == "True";
                        if (state == LoadState.Link)
                            newLink.IsArrowDst = isarrowdst;
                        else if (state == LoadState.LinkModel)
                            tempLink.IsArrowDst = isarrowdst;
                        break;
                    case "IsArrowOrg":
                        bool isarroworg = tr.ReadElementString() == "True";
                        if (state == LoadState.Link)
                            newLink.IsArrowOrg = isarroworg;
                        else if (state == LoadState.LinkModel)
                            tempLink.IsArrowOrg = isarroworg;
                        break;
                    case "IsArrowMid":
                        bool isarrowmid = tr.ReadElementString() == "True";
                        if (state == LoadState.Link)
                            newLink.IsArrowMid = isarrowmid;
                        else if (state == LoadState.LinkModel)
                            tempLink.IsArrowMid = isarrowmid;
                        break;
                    case "Gradient":
                        // A Gradient element overrides the format guess from Version: True keeps
                        // gradient colors as read, while anything else makes every following
                        // element copy the fill color into the gradient color.
                        ModernFormat = tr.ReadElementString() == "True";
                        break;
                    case "Image":
                        // Old-format images are not attached to the current item; they are
                        // gathered in reading order and attached through ImageIndex.
                        if (OldFormat)
                        {
                            // Version 1. (Gradient is true as default value and
                            // no Gradient element may follow).
                            images.Add(XMLToImage(tr));
                            break;
                        }
                        // Links have no image, so in link states the element is not read here; its
                        // Base64 text is a non-element node and is skipped by the loop.
                        switch (state)
                        {
                            case LoadState.NodeModel:
                                tempNode.Image = XMLToImage(tr);
                                break;
                            case LoadState.CaptionModel:
                                tempCaption.Image = XMLToImage(tr);
                                break;
                            case LoadState.Node:
                                newNode.Image = XMLToImage(tr);
                                break;
                            case LoadState.Caption:
                                newCaption.Image = XMLToImage(tr);
                                break;
                        }
                        break;
                    case "ImageIndex":
                        // Picks an old-format image by its position in images; for example
                        // ImageIndex 1 takes the second Image element read. An index beyond the
                        // images read so far throws ArgumentOutOfRangeException.
                        int imageIndex = XmlConvert.ToInt32(tr.ReadElementString());
                        if (state == LoadState.Node)
                        {
                            newNode.Image = images[imageIndex];
                            break;
                        }
                        if (state != LoadState.NodeModel)
                            break;
                        tempNode.Image = images[imageIndex];
                        break;
                    case "Text":
                        string text = tr.ReadElementString();
                        switch (state)
                        {
                            case LoadState.NodeModel:
                                tempNode.Text = text;
                                break;
                            case LoadState.LinkModel:
                                tempLink.Text = text;
                                break;
                            case LoadState.CaptionModel:
                                tempCaption.Text = text;
                                break;
                            case LoadState.Node:
                                newNode.Text = text;
                                break;
                            case LoadState.Link:
                                newLink.Text = text;
                                break;
                            case LoadState.Caption:
                                newCaption.Text = text;
                                break;
                        }
                        break;
                    case "Tooltip":
                        string tooltip = tr.ReadElementString();
                        switch (state)
                        {
                            case LoadState.NodeModel:
                                tempNode.Tooltip = tooltip;
                                break;
                            case LoadState.LinkModel:
                                tempLink.Tooltip = tooltip;
                                break;
                            case LoadState.CaptionModel:
                                tempCaption.Tooltip = tooltip;
                                break;
                            case LoadState.Node:
                                newNode.Tooltip = tooltip;
                                break;
                            case LoadState.Link:
                                newLink.Tooltip = tooltip;
                                break;
                            case LoadState.Caption:
                                newCaption.Tooltip = tooltip;
                                break;
                        }
                        break;
                    // Boolean attributes; changed in version 2.06
                    case "Transparent":
                        // Only a true Transparent value does anything: it makes the fill of the
                        // node or the node model transparent.
                        bool transparent = tr.ReadElementString() == "True";
                        if (!transparent)
                            break;
                        if (state == LoadState.Node)
                        {
                            newNode.FillColor = Color.Transparent;
                        }
                        else if (state == LoadState.NodeModel)
                        {
                            tempNode.FillColor = Color.Transparent;
                        }
                        break;
                    case "Hidden":
                        // Hidden True makes both fill and draw colors transparent for nodes, links
                        // and their models; caption states are not handled.
                        bool hidden = tr.ReadElementString() == "True";
                        if (!hidden)
                            break;
                        switch (state)
                        {
                            case LoadState.NodeModel:
                                tempNode.FillColor = Color.Transparent;
                                tempNode.DrawColor = Color.Transparent;
                                break;
                            case LoadState.LinkModel:
                                tempLink.FillColor = Color.Transparent;
                                tempLink.DrawColor = Color.Transparent;
                                break;
                            case LoadState.Node:
                                newNode.FillColor = Color.Transparent;
                                newNode.DrawColor = Color.Transparent;
                                break;
                            case LoadState.Link:
                                newLink.FillColor = Color.Transparent;
                                newLink.DrawColor = Color.Transparent;
                                break;
                        }
                        break;
                    case "Shadow":
                        // The old Shadow element stores style, color, width and height as
                        // attributes 0 to 3, all taken by position.
                        ShadowStyle shadowStyle =
                            (ShadowStyle)Enum.Parse(
                            typeof(ShadowStyle), tr.GetAttribute(0), false);
                        Color color =
                            Color.FromArgb(XmlConvert.ToInt32(tr.GetAttribute(1)));
                        Size size = new Size(
                            XmlConvert.ToInt32(tr.GetAttribute(2)),
                            XmlConvert.ToInt32(tr.GetAttribute(3)));
                        switch (state)
                        {
                            case LoadState.NodeModel:
                                tempNode.ShadowStyle = shadowStyle;
                                tempNode.ShadowColor = color;
                                tempNode.ShadowSize = size;
                                break;
                            case LoadState.LinkModel:
                                tempLink.ShadowStyle = shadowStyle;
                                tempLink.ShadowColor = color;
                                tempLink.ShadowSize = size;
                                break;
                            case LoadState.Node:
                                newNode.ShadowStyle = shadowStyle;
                                newNode.ShadowColor = color;
                                newNode.ShadowSize = size;
                                break;
                            case LoadState.Link:
                                newLink.ShadowStyle = shadowStyle;
                                newLink.ShadowColor = color;
                                newLink.ShadowSize = size;
                                break;
                        }
                        break;
                    case "Shape":
                        // The old Shape element gives a style and an orientation; the node becomes
                        // UserDefined with the path PredefinedGeometry builds from them.
                        NodeShapeStyle style =
                            (NodeShapeStyle)Enum.Parse(
                            typeof(NodeShapeStyle), tr.GetAttribute(0), false);
                        ShapeOrientation orientation =
                            (ShapeOrientation)Enum.Parse(
                            typeof(ShapeOrientation), tr.GetAttribute(1), false);
                        if (state == LoadState.NodeModel)
                        {
                            tempNode.ShapeFamily = ShapeFamily.UserDefined;
                            tempNode.GraphicsPath = PredefinedGeometry.GetNodePath(
                                style, orientation);
                            break;
                        }
                        if (state != LoadState.Node)
                            break;
                        newNode.ShapeFamily = ShapeFamily.UserDefined;
                        newNode.GraphicsPath = PredefinedGeometry.GetNodePath(
                            style, orientation);
                        break;
                    case "ArrowDst":
                        // An arrow element both sets the arrow path built by GetArrow and switches
                        // that arrow on.
                        if (state == LoadState.LinkModel)
                        {
                            tempLink.ArrowDst = GetArrow(tr);
                            tempLink.IsArrowDst = true;
                        }
                        else if (state == LoadState.Link)
                        {
                            newLink.ArrowDst = GetArrow(tr);
                            newLink.IsArrowDst = true;
                        }
                        break;
                    case "ArrowOrg":
                        if (state == LoadState.LinkModel)
                        {
                            tempLink.ArrowOrg = GetArrow(tr);
                            tempLink.IsArrowOrg = true;
                        }
                        else if (state == LoadState.Link)
                        {
                            newLink.ArrowOrg = GetArrow(tr);
                            newLink.IsArrowOrg = true;
                        }
                        break;
                    case "ArrowMid":
                        if (state == LoadState.LinkModel)
                        {
                            tempLink.ArrowMid = GetArrow(tr);
                            tempLink.IsArrowMid = true;
                        }
                        else if (state == LoadState.Link)
                        {
                            newLink.ArrowMid = GetArrow(tr);
                            newLink.IsArrowMid = true;
                        }
                        break;
                    case "Line":
                        // The old Line element gives the line style in attribute 0 and the
                        // rounding flag in attribute 2; a rounded line gets a corner size of a
                        // third of the system icon width, for example 10 for a 32-pixel icon
                        // because the division is on integers.
                        LineStyle style2 = (LineStyle)Enum.Parse(
                            typeof(LineStyle), tr.GetAttribute(0), false);
                        bool isRounded = tr.GetAttribute(2) == "True";
                        if (state == LoadState.LinkModel)
                        {
                            tempLink.LineStyle = style2;
                            if (isRounded)
                                tempLink.RoundedCornerSize = SystemInformation.IconSize.Width / 3;
                            else
                                tempLink.RoundedCornerSize = 0;
                        }
                        else if (state == LoadState.Link)
                        {
                            newLink.LineStyle = style2;
                            if (isRounded)
                                newLink.RoundedCornerSize = SystemInformation.IconSize.Width / 3;
                            else
                                newLink.RoundedCornerSize = 0;
                        }
                        break;
                }

                // This test cannot be performed until all values were read.
                if (!ModernFormat)
                {
                    // Runs after every element, so the copy follows each fill change; the last
                    // element of a node leaves its gradient color equal to its final fill color,
                    // giving old-format nodes a uniform fill.
                    if (state == LoadState.Node)
                        newNode.GradientColor = newNode.FillColor;
                    else if (state == LoadState.NodeModel)
                        tempNode.GradientColor = tempNode.FillColor;
                }
            }

            // Adding waits until the whole stream is read because links and captions may refer to
            // items that appear later in the file; BeginUpdate and EndUpdate bracket all the
            // additions.
            addflow.BeginUpdate();

            // Nodes
            foreach (object item in items)
            {
                // Nodes go first so that every link's end nodes are already in addflow when the
                // link is added.
                if (item is MyNode)
                {
                    MyNode myNode = (MyNode)item;
                    // An empty pin list leaves the node's Pins as they came from its model.
                    if (myNode.pins.Count > 0)
                        myNode.Pins = myNode.pins;
                    addflow.AddNode(myNode);
                }
            }

            // Links.
            foreach (object item in items)
            {
                if (item is MyLink)
                {
                    MyLink myLink = (MyLink)item;
                    // Re-create the links.
                    object itemOrg = items[myLink.orgIndex];
                    // Positions index the full items list, not just the nodes; a position that
                    // lands on a link or caption makes the cast below throw, and one beyond the
                    // list throws ArgumentOutOfRangeException.
                    object itemDst = items[myLink.dstIndex];
                    // After fetching origin and destination nodes, create the link
                    // relationship and order.
                    Node org = (Node)itemOrg;
                    Node dst = (Node)itemDst;
                    // Org and Dst are set before AddLink so the link is added already connected;
                    // its saved points are applied only afterwards.
                    myLink.Org = org;
                    myLink.Dst = dst;
                    addflow.AddLink(myLink);

                    // Fill in the points of each link (no need to call Calc()).
                    if (myLink.points.Count > 0)
                    {
                        // This is needed because MyLink.AddPoint changes adjustment points.
                        // IsAdjustOrg is true and IsAdjustDst is false in the default state.
                        int num = myLink.points.Count;
                        // num becomes the number of inner points in the file, since the saved list
                        // also holds the origin point when IsAdjustOrg is set and the destination
                        // point when IsAdjustDst is set, mirroring PointsToXML.
                        if (myLink.IsAdjustOrg)
                            num--;
                        if (myLink.IsAdjustDst)
                            num--;
                        // The new link already has the inner points of its style (a self-loop
                        // and the curved and orthogonal styles start with some); add the others.
                        num = num - (myLink.CountPoints() - 2);
                        // Adds only the inner points the link still lacks. Example: four saved
                        // points with IsAdjustOrg true and IsAdjustDst false mean 3 inner points;
                        // a new link with 2 points needs 3 more and ends with 5, while one that
                        // already has 2 inner points needs just 1. When the link already has more
                        // inner points than were saved, num is negative and nothing is added.
                        for (int j = 0; j < num; j++)
                        {
                            myLink.AddPoint(new PointF(0, 0));
                        }
                        // first and last bound the indices the saved list covers: index 0 only
                        // with IsAdjustOrg and the final index only with IsAdjustDst. Continuing
                        // the example, first is 0 and last is 4, so points 0 to 3 are set from the
                        // four saved points and the destination point is left alone.
                        int first = myLink.IsAdjustOrg ? 0 : 1;
                        // CountPoints is read after the padding loop, so last reflects the final
                        // number of points.
                        int last = myLink.IsAdjustDst ? myLink.CountPoints() : myLink.CountPoints() - 1;
                        int j2 = 0;
                        // j2 walks the saved list from its start while i walks the link's indices,
                        // so saved point k lands on index first + k.
                        for (int i = first; i < last; i++)
                        {
                            // We have to feed the points from the first one in the list.
                            // MyLink.Add vs. Link.Add.
                            myLink.SetPoint(myLink.points[j2++], i);
                        }
                    }
                }
            }

            // Captions
            foreach (object item in items)
            {
                // Captions come last because their owner may be a node or a link, and both are
                // already added.
                if (item is MyCaption)
                {
                    MyCaption myCaption = (MyCaption)item;
                    // A negative index leaves the caption without an owner; any other index is
                    // taken from items as it stands.
                    if (myCaption.ownerIndex >= 0)
                        myCaption.Owner = items[myCaption.ownerIndex];
                    addflow.AddCaption(myCaption);
                }
            }

            // Remember the Z-order.
            for (int i = 0; i < items.Count; i++)
            {
                // The z-order is the item's position in the file, so stacking follows file order:
                // the first item gets 0, the next 1, and so on.
                object item = items[i];
                if (item is MyNode)
                {
                    Node node = (Node)item;
                    node.ZOrder = i;
                }
                else if (item is MyLink)
                {
                    Link link = (Link)item;
                    link.ZOrder = i;
                }
                else if (item is MyCaption)
                {
                    Caption caption = (Caption)item;
                    caption.ZOrder = i;
                }
            }

            // Select loaded items.
            if (isSelected)
            {
                foreach (Item item in items)
                {
                    // Every loaded item is selected; items that were already in addflow are not
                    // touched here.
                    item.IsSelected = true;
                }
            }

            addflow.EndUpdate();

            // Assign model values (if acceptable).
            if (acceptDefaultValues)
            {
                // Runs after EndUpdate. The loaded items were already built with these models, so
                // without this step they keep the file's look while addflow keeps its own models.
                addflow.NodeModel = tempNode;
                addflow.LinkModel = tempLink;
                addflow.CaptionModel = tempCaption;
            }
        }

        /// <summary>
        /// Turns an old ArrowDst, ArrowOrg or ArrowMid element into an arrow path. Attributes are
        /// taken by position: style, size, angle, then a filled flag. The two arrow dimensions come
        /// from the system icon width scaled by the size and split by the angle, and
        /// PredefinedGeometry builds the path from them.
        /// </summary>
        private static GraphicsPath GetArrow(XmlTextReader tr)
        {
            LinkArrowStyle style = (LinkArrowStyle)Enum.Parse(
                typeof(LinkArrowStyle), tr.GetAttribute(0), false);
            ArrowSize size = (ArrowSize)Enum.Parse(
                typeof(ArrowSize), tr.GetAttribute(1), false);
            ArrowAngle angle = (ArrowAngle)Enum.Parse(
                typeof(ArrowAngle), tr.GetAttribute(2), false);
            // Unused.
            bool filled = tr.GetAttribute(3) == "True";

            // Ellipse radius and sqrt square sum
            float r = SystemInformation.IconSize.Width / 4;
            // r is a quarter of the icon width, taken with integer division, and sq is the
            // diagonal of an r by r square, r times the square root of 2. Example: icon width 32
            // gives r 8 and sq about 11.31; size Medium (ordinal 2) then gives h = 3 * 11.31 / 2,
            // about 16.97.
            float sq = (float)Math.Sqrt(r * r + r * r);
            // Hypotenuse calculation from 'size' multiplier to get arrow X & Y values.
            float h = ((int)size + 1) * sq / 2;
            float X, Y;
            // Y is the cosine part and X the sine part of h at the chosen angle; continuing the
            // example with deg30, Y is about 14.70 and X about 8.49. A numeric angle outside the
            // three names falls to the 15-degree case.
            switch (angle)
            {
                case ArrowAngle.deg45:
                    Y = h * (float)Math.Cos(45 * Math.PI / 180);
                    X = h * (float)Math.Sin(45 * Math.PI / 180);
                    break;
                case ArrowAngle.deg30:
                    Y = h * (float)Math.Cos(30 * Math.PI / 180);
                    X = h * (float)Math.Sin(30 * Math.PI / 180);
                    break;
                default:
                case ArrowAngle.deg15:
                    Y = h * (float)Math.Cos(15 * Math.PI / 180);
                    X = h * (float)Math.Sin(15 * Math.PI / 180);
                    break;
            }

            return PredefinedGeometry.GetLinkArrowStyle(style, Y, X);
        }

        /// <summary>
        /// Writes the four sides as integer attributes; XMLToTextMargin accepts any of them
        /// missing.
        /// </summary>
        private static void TextMarginToXML(XmlTextWriter tw, Padding padding)
        {
            tw.WriteStartElement("TextMargin");

            tw.WriteAttributeString("Left", padding.Left.ToString());
            tw.WriteAttributeString("Top", padding.Top.ToString());
            tw.WriteAttributeString("Right", padding.Right.ToString());
            tw.WriteAttributeString("Bottom", padding.Bottom.ToString());

            tw.WriteEndElement();
        }

        /// <summary>
        /// Each side defaults to 0 when its attribute is missing, so a TextMargin element with only
        /// Left set to 4 yields a padding of 4, 0, 0, 0.
        /// </summary>
        private static Padding XMLToTextMargin(XmlTextReader tr)
        {
            int left = 0;
            int top = 0;
            int right = 0;
            int bottom = 0;

            if (tr.GetAttribute("Left") != null)
                left = XmlConvert.ToInt32(tr.GetAttribute("Left"));
            if (tr.GetAttribute("Top") != null)
                top = XmlConvert.ToInt32(tr.GetAttribute("Top"));
            if (tr.GetAttribute("Right") != null)
                right = XmlConvert.ToInt32(tr.GetAttribute("Right"));
            if (tr.GetAttribute("Bottom") != null)
                bottom = XmlConvert.ToInt32(tr.GetAttribute("Bottom"));

            return new Padding(left, top, right, bottom);
        }

        private static void ImageMarginToXML(XmlTextWriter tw, Padding padding)
        {
            tw.WriteStartElement("ImageMargin");

            tw.WriteAttributeString("Left", padding.Left.ToString());
            tw.WriteAttributeString("Top", padding.Top.ToString());
            tw.WriteAttributeString("Right", padding.Right.ToString());
            tw.WriteAttributeString("Bottom", padding.Bottom.ToString());

            tw.WriteEndElement();
        }

        /// <summary>
        /// Unlike XMLToTextMargin, all four attributes are required; a missing one makes the
        /// integer conversion throw.
        /// </summary>
        private static Padding XMLToImageMargin(XmlTextReader tr)
        {
            return new Padding(
                XmlConvert.ToInt32(tr.GetAttribute("Left")),
                XmlConvert.ToInt32(tr.GetAttribute("Top")),
                XmlConvert.ToInt32(tr.GetAttribute("Right")),
                XmlConvert.ToInt32(tr.GetAttribute("Bottom")));
        }

        /// <summary>
        /// Width and Height are written as plain integers and read back by name in XMLToShadowSize.
        /// </summary>
        private static void ShadowSizeToXML(XmlTextWriter tw, Size size)
        {
            tw.WriteStartElement("ShadowSize");
            tw.WriteAttributeString("Width", size.Width.ToString());
            tw.WriteAttributeString("Height", size.Height.ToString());
            tw.WriteEndElement();
        }

        private static Size XMLToShadowSize(XmlTextReader tr)
        {
            return new Size(XmlConvert.ToInt32(tr.GetAttribute("Width")),
                XmlConvert.ToInt32(tr.GetAttribute("Height")));
        }

        /// <summary>
        /// Writes the name, size and four style flags as attributes in a fixed order that XMLToFont
        /// reads by position; other font settings such as the size unit are not stored.
        /// </summary>
        private static void FontToXML(XmlTextWriter tw, Font font)
        {
            tw.WriteStartElement("Font");
            tw.WriteAttributeString("Name", font.Name);
            tw.WriteAttributeString("Size", XmlConvert.ToString(font.Size));
            tw.WriteAttributeString("Bold", font.Bold ? "True" : "False");
            tw.WriteAttributeString("Italic", font.Italic ? "True" : "False");
            tw.WriteAttributeString("Strikeout", font.Strikeout ? "True" : "False");
            tw.WriteAttributeString("Underline", font.Underline ? "True" : "False");
            tw.WriteEndElement();
        }

        /// <summary>
        /// Builds the style by OR-ing in a flag for each attribute that is exactly True; for
        /// example Bold True and Underline True with the rest False give Bold | Underline.
        /// Attributes are read by position 0 to 5, so a Font element with its attributes in another
        /// order would be misread.
        /// </summary>
        private static Font XMLToFont(XmlTextReader tr)
        {
            string name = tr.GetAttribute(0);
            float size = XmlConvert.ToSingle(tr.GetAttribute(1));
            FontStyle style = FontStyle.Regular;
            bool bold = tr.GetAttribute(2) == "True";
            if (bold)
                style |= FontStyle.Bold;
            bool italic = tr.GetAttribute(3) == "True";
            if (italic)
                style |= FontStyle.Italic;
            bool strikeout = tr.GetAttribute(4) == "True";
            if (strikeout)
                style |= FontStyle.Strikeout;
            bool underline = tr.GetAttribute(5) == "True";
            if (underline)
                style |= FontStyle.Underline;

            return new Font(name, size, style);
        }

        /// <summary>
        /// Converts the image to bytes with the Bitmap type converter and writes them as the Base64
        /// text of an Image element, which XMLToImage decodes.
        /// </summary>
        private static void ImageToXML(XmlTextWriter tw, Image image)
        {
            TypeConverter converter = TypeDescriptor.GetConverter(typeof(Bitmap));
            string strimg = Convert.ToBase64String((byte[])converter.ConvertTo(
                image, typeof(byte[])));
            tw.WriteElementString("Image", strimg);
        }

        /// <summary>
        /// Decodes the Base64 content of the current Image element in chunks of up to 1000 bytes
        /// until ReadBase64 returns 0 at the end of the content, then rewinds the memory stream so
        /// GDI+ reads the image from its first byte.
        /// </summary>
        private static Image XMLToImage(XmlTextReader tr)
        {
            MemoryStream memory = new MemoryStream();
            byte[] buffer = new byte[1000];
            int read = tr.ReadBase64(buffer, 0, 1000);
            while (read != 0)
            {
                memory.Write(buffer, 0, read);
                read = tr.ReadBase64(buffer, 0, 1000);
            }
            memory.Position = 0;
            // The memory stream stays undisposed because Image.FromStream needs its stream kept
            // open for as long as the image is used.
            return Image.FromStream(memory);
        }
    }
}
