/*
 * Renders the overlays of a GoogleMap, found on the page by the ID in Map, as an HTML table whose
 * cells carry client script returned by the Click, DoubleClick, MouseOver and MouseOut handlers.
 * All settings live in one SidebarConfiguration, which Render writes MAC-protected into a hidden
 * input ahead of the table, and which LoadPostData reads back on postback because OnPreRender has
 * registered the control for post data. WriteTable does the layout for both Render and
 * RedrawSidebar; RedrawSidebar returns script that replaces the table and the hidden value in the
 * browser when the map's overlays have changed. Arguments built by CreatePostbackCode come back
 * through RaisePostBackEvent to Submit subscribers.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.ComponentModel;
using System.Drawing;
using System.Xml.Serialization;

using Tellelin.Map;
using Tellelin.Map.Accessories;

namespace Tellelin.WebControls {
   /// <summary>
   /// Sidebar listing the overlays of a map
   /// </summary>
   [Serializable()]
   [ToolboxData("<{0}:Sidebar runat=\"server\" />")]
   [ParseChildren(true)]
   [ToolboxBitmap(typeof(System.Web.UI.WebControls.Table))]
   public sealed class Sidebar : WebControl, INamingContainer, IPostBackEventHandler, IPostBackDataHandler {
      #region Predicate
      /// <summary>
      /// Filter set through DisplaySelected; when null, every overlay of the map is listed. It is
      /// not part of data, so it must be set again on each request before rendering.
      /// </summary>
      Predicate<GoogleOverlay> preSel;
      #endregion
      #region Events
      /// <summary>
      /// Each handler returns the client script for one overlay's cell. These fields are not part
      /// of the serialized configuration, so subscribers must attach again on every request.
      /// </summary>
      [field: NonSerializedAttribute()]
      private SidebarHandler clickHandler;
      [field: NonSerializedAttribute()]
      private SidebarHandler mouseOverHandler;
      [field: NonSerializedAttribute()]
      private SidebarHandler mouseOutHandler;
      [field: NonSerializedAttribute()]
      private SidebarHandler doubleClickHandler;
      #endregion
      #region Private Variables
      /// <summary>
      /// Holds every setting that must survive a round trip, including the three lazily created
      /// styles; Render serializes the whole object into the hidden field and LoadPostData replaces
      /// it with the posted copy.
      /// </summary>
      SidebarConfiguration data = new SidebarConfiguration();
      [field: NonSerializedAttribute()]
      private SubmitHandler submitHandler; 
      #endregion

      #region Constructors
      public Sidebar() {
      }
      public Sidebar(string ID) {
         this.ID = ID;
      }

      public Sidebar(string ID, string Map) {
         this.ID = ID;
         this.Map = Map;
      } 
      #endregion

      /// <summary>
      /// Overlays to use for the sidebar
      /// </summary>
      [Obsolete("Use Map property instead.", true)]
      public GoogleOverlayCollection Overlays {
         // The Obsolete attribute is marked as an error, so any compiled use of this property
         // fails to build; the getter exists only to satisfy the declaration.
         get {
            return null;
         }
      }

      #region Style Properties
      /// <summary>
      /// Style for sidebar header
      /// </summary>
      [PersistenceMode(PersistenceMode.InnerProperty), DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
         NotifyParentProperty(true), Browsable(true),
         Category("Appearance"), Description("Specifies the style for the header.")]
      public Tellelin.WebControls.UI.SidebarStyle HeaderStyle {
         // Created on first read so markup or code can set sub-properties without a null check;
         // the instance is kept in data, so it is part of what Render serializes.
         get {
            if (this.data.headerStyle == null)
               this.data.headerStyle = new Tellelin.WebControls.UI.SidebarStyle();
            return this.data.headerStyle;
         }
      }
      /// <summary>
      /// Style for regular item cells
      /// </summary>
      [PersistenceMode(PersistenceMode.InnerProperty), DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
         NotifyParentProperty(true), Browsable(true),
         Category("Appearance"), Description("Specifies the style for the items.")]
      public Tellelin.WebControls.UI.SidebarStyle ItemStyle {
         get {
            if (this.data.itemStyle == null)
               this.data.itemStyle = new Tellelin.WebControls.UI.SidebarStyle();
            return this.data.itemStyle;
         }
      }
      /// <summary>
      /// Style for alternating item cells
      /// </summary>
      [PersistenceMode(PersistenceMode.InnerProperty), DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
         NotifyParentProperty(true), Browsable(true),
         Category("Appearance"), Description("Specifies the style for alternating items.")]
      public Tellelin.WebControls.UI.SidebarStyle AlternatingItemStyle {
         get {
            if (this.data.alternatingItemStyle == null)
               this.data.alternatingItemStyle = new Tellelin.WebControls.UI.SidebarStyle();
            return this.data.alternatingItemStyle;
         }
      } 
      #endregion

      #region Public Properties
      /// <summary>
      /// Path of background image
      /// </summary>
      [Bindable(true), DefaultValue(""), Category("Appearance")]
      public string BackImageUrl {
         get {
            return this.data.strBackImgeUrl;
         }
         set {
            this.data.strBackImgeUrl = value;
         }
      }
      /// <summary>
      /// Absolute width(in pixels) between the sides of the cell and its contents
      /// </summary>
      [Bindable(true), DefaultValue(0), Category("Appearance")]
      public int CellPadding {
         get {
            return this.data.intCellPad;
         }
         set {
            // Zero and negative values clamp to 0, so setting -5 stores 0.
            if (value > 0)
               this.data.intCellPad = value;
            else this.data.intCellPad = 0;
         }
      }
      /// <summary>
      /// Single value (in pixels) that is used to add space between cells
      /// </summary>
      [Bindable(true), DefaultValue(0), Category("Appearance")]
      public int CellSpacing {
         get {
            return this.data.intCellSpace;
         }
         set {
            if (value > 0)
               this.data.intCellSpace = value;
            else this.data.intCellSpace = 0;
         }
      }
      /// <summary>
      /// Enumeration value representing the cell border lines in the table
      /// </summary>
      [Bindable(true), DefaultValue(GridLines.Both), Category("Appearance")]
      public GridLines GridLines {
         get {
            return this.data.glLines;
         }
         set {
            this.data.glLines = value;
         }
      }
      /// <summary>
      /// Enumeration value representing the horizontal alignment of the contents in the table
      /// </summary>
      [Bindable(true), DefaultValue(HorizontalAlign.NotSet), Category("Appearance")]
      public HorizontalAlign HorizontalAlign {
         get {
            return this.data.haAlign;
         }
         set {
            this.data.haAlign = value;
         }
      }
      /// <summary>
      /// Text to place in the headers
      /// </summary>
      [Bindable(true), DefaultValue(""), Category("Appearance")]
      public string HeaderText {
         get {
            return this.data.strHeaderText;
         }
         set {
            this.data.strHeaderText = value;
         }
      }
      /// <summary>
      /// Whether or not to enable the header row
      /// </summary>
      [Bindable(true), DefaultValue(true), Category("Appearance")]
      public bool ShowHeader {
         get {
            return this.data.boolShowHeader;
         }
         set {
            this.data.boolShowHeader = value;
         }
      }
      /// <summary>
      /// Max rows to display
      /// </summary>
      [Bindable(true), DefaultValue(10), Description("Specifies the maximum number of rows to display."), 
      Category("Appearance")]
      public int MaxRows {
         get {
            return this.data.intMaxRows;
         }
         set {
            // Values below 1 become 1, so the paging logic in WriteTable always shows at least one
            // data row per page.
            if (value > 0)
               this.data.intMaxRows = value;
            else this.data.intMaxRows = 1;
         }
      }
      /// <summary>
      /// Child controls
      /// </summary>      
      [Browsable(false)]
      public override System.Web.UI.ControlCollection Controls {
         get {
            // Ensures child controls are created before the collection is returned.
            EnsureChildControls();
            return base.Controls;
         }
      }
      /// <summary>
      /// Clientside map control
      /// </summary>
      [Description("GoogleOverlayCollection to fetch overlays from."), Category("Data")]
      public string Map {
         get {
            // Turns a null stored value into string.Empty, so callers never see null; WriteTable
            // and LoadPostData test data.strMap directly instead.
            if (string.IsNullOrEmpty(this.data.strMap))
               return string.Empty;
            return this.data.strMap;
         }
         set {
            this.data.strMap = value;
         }
      }
      /// <summary>
      /// Direction in which the overlays are ordered
      /// </summary>
      [Browsable(true), Category("Appearance"), Description("The direction in which the overlays are ordered.")]
      public RepeatDirection Direction {
         get {
            return this.data.dirRepeat;
         }
         set {
            this.data.dirRepeat = value;
         }
      }
      /// <summary>
      /// Max columns to display
      /// </summary>
      [Browsable(true), 
      Category("Appearance"), 
      Description("The maximum number of columns to display for the sidebar")]
      public int MaxColumns {
         get {
            return this.data.intMaxColumns;
         }
         set {
            // Values below 1 become 1; WriteTable divides by this value to get the row count and
            // uses it as the column span of the header and pager cells.
            if (value > 0)
               this.data.intMaxColumns = value;
            else this.data.intMaxColumns = 1;
         }
      }
      /// <summary>
      /// Allows sidebar to only display selected overlays using predicate
      /// </summary>
      /// <example>
      /// <code>
      /// Sidebar.DisplaySelected = delegate(GoogleOverlay o) { return o.ID.ToLower().StartsWith("a"); };
      /// </code>
      /// </example>
      public Predicate<GoogleOverlay> DisplaySelected {
         // Write-only; WriteTable applies it with FindAll before laying out the table, so it
         // affects both rendering and RedrawSidebar.
         set { this.preSel = value; }
      }
      #endregion

      private void WriteTable(HtmlTextWriter writer) {
         // With no map ID nothing is written, not even an empty table, so the surrounding div
         // renders empty.
         if (!string.IsNullOrEmpty(this.data.strMap)) {
            // The control found must be a GoogleMap, otherwise the cast throws
            // InvalidCastException.
            GoogleOverlayCollection gooCollection =
               ((GoogleMap)MapUtils.FindControlRecursive(this.Page, this.data.strMap)).Overlays;
            //Check for predicate and filter collection if not null
            if (this.preSel != null) {
               // Builds a new GoogleOverlayCollection from the matches, so the row count below is
               // based on the filtered count.
               gooCollection = new GoogleOverlayCollection(gooCollection.FindAll(preSel));
            }

            int intCurRow = 0;
            int intCurCol = 0;

            // Rows needed to hold every overlay at MaxColumns per row; for 7 overlays and 3
            // columns this is 7 / 3 = 2.33.
            double dblRows = (double)gooCollection.Count / (double)MaxColumns;

            // Rounding up gives room for the partial last row: 2.33 becomes 3. With no overlays it
            // is 0, and only the header, if shown, is added later.
            int intRows = (int)Math.Ceiling(dblRows);

            Table table = new Table();
            table.ID = this.ID + "table";

            // All rows are created first so that vertical filling can index any row before cells
            // reach it.
            for (int i = 0; i < intRows; i++) {
               TableRow res = new TableRow();
               table.Rows.Add(res);
            }

            for (int i = 0; i < gooCollection.Count; i++) {
               TableCell cell = new TableCell();

               // Markers, polylines and polygons show their Name when it is set and fall back to
               // the ID; any other overlay shows its ID.
               if (gooCollection[i] is GoogleMarker) {
                  GoogleMarker marker = (GoogleMarker)gooCollection[i];

                  if (!string.IsNullOrEmpty(marker.Options.Name)) {
                     cell.Text = marker.Options.Name;
                     cell.ToolTip = marker.Options.Name;
                  } else {
                     cell.Text = marker.ID;
                     cell.ToolTip = marker.ID;
                  }

                  // A marker Title replaces only the tooltip: Name empty, ID "m1" and Title "Home"
                  // give text "m1" and tooltip "Home".
                  if (!string.IsNullOrEmpty(marker.Options.Title)) {
                     cell.ToolTip = marker.Options.Title;
                  }
               }else if(gooCollection[i] is GooglePolyline){
                  GooglePolyline polyline = (GooglePolyline)gooCollection[i];
                  if (!string.IsNullOrEmpty(polyline.Options.Name)) {
                     cell.Text = polyline.Options.Name;
                     cell.ToolTip = polyline.Options.Name;
                  }else {
                     cell.Text = polyline.ID;
                     cell.ToolTip = polyline.ID;
                  }
               } else if (gooCollection[i] is GooglePolygon) {
                  GooglePolygon polygon = (GooglePolygon)gooCollection[i];
                  if (!string.IsNullOrEmpty(polygon.Options.Name)) {
                     cell.Text = polygon.Options.Name;
                     cell.ToolTip = polygon.Options.Name;
                  } else {
                     cell.Text = polygon.ID;
                     cell.ToolTip = polygon.ID;
                  }
               } else {
                  cell.Text = gooCollection[i].ID;
                  cell.ToolTip = gooCollection[i].ID;
               }

               // Each handler is called twice per overlay, once to test for a non-empty result and
               // once for the attribute value, so it should return the same string on both calls.
               // With several subscribers, a multicast delegate returns the result of the last
               // one.
               if (this.clickHandler != null && !string.IsNullOrEmpty(this.clickHandler(gooCollection[i])))
                  cell.Attributes.Add("onclick", (this.clickHandler(gooCollection[i])));
               if (this.doubleClickHandler != null && !string.IsNullOrEmpty(this.doubleClickHandler(gooCollection[i])))
                  cell.Attributes.Add("ondblclick", (this.doubleClickHandler(gooCollection[i])));
               if (this.mouseOutHandler != null && !string.IsNullOrEmpty(this.mouseOutHandler(gooCollection[i])))
                  cell.Attributes.Add("onmouseout", (this.mouseOutHandler(gooCollection[i])));
               if (this.mouseOverHandler != null && !string.IsNullOrEmpty(this.mouseOverHandler(gooCollection[i])))
                  cell.Attributes.Add("onmouseover", (this.mouseOverHandler(gooCollection[i])));


               // Horizontal order fills a row left to right and moves down after MaxColumns cells:
               // 7 overlays in 3 columns give rows of 3, 3 and 1 cells.
               if (this.Direction == RepeatDirection.Horizontal) {
                  table.Rows[intCurRow].Cells.Add(cell);
                  intCurCol++;

                  if (intCurCol == this.MaxColumns) {
                     intCurCol = 0;
                     intCurRow++;
                  }
               } else {
                  // Vertical order puts cell i in row i modulo the row count: with 3 rows, row 0
                  // gets overlays 0, 3 and 6, row 1 gets 1 and 4, and row 2 gets 2 and 5.
                  table.Rows[intCurRow].Cells.Add(cell);
                  intCurRow++;

                  if (intCurRow == table.Rows.Count)
                     intCurRow = 0;
               }

            }

            // The header is added after the item rows are built, so that those rows keep their
            // indexes while cells are placed.
            if (this.ShowHeader) {
               TableRow header = new TableRow();
               TableHeaderCell cell = new TableHeaderCell();

               // One header cell spans all columns regardless of how many cells each row actually
               // received.
               cell.ColumnSpan = this.MaxColumns;
               cell.Text = this.HeaderText;

               header.Cells.Add(cell);
               header.ApplyStyle(this.HeaderStyle);
               // Inserted at index 0 so that it sits above the items; with no item rows it becomes
               // the only row.
               if (table.Rows.Count > 0)
                  table.Rows.AddAt(0, header);
               else table.Rows.Add(header);
            }

            // Copies the sidebar's base attributes, such as ToolTip, AccessKey and custom
            // attributes, onto the generated table, which is rendered in place of the control
            // itself.
            table.CopyBaseAttributes(this);

            // The sidebar's own appearance properties are gathered into one TableStyle and applied
            // to the table in a single ApplyStyle call.
            TableStyle style = new TableStyle();

            style.Width = Width;
            style.Height = Height;
            style.BackImageUrl = BackImageUrl;
            style.CellSpacing = CellSpacing;
            style.CellPadding = CellPadding;
            style.GridLines = GridLines;
            style.HorizontalAlign = HorizontalAlign;
            style.Font.CopyFrom(this.Font);
            style.BorderColor = BorderColor;
            style.BorderStyle = BorderStyle;
            style.BorderWidth = BorderWidth;
            style.GridLines = GridLines;

            table.ApplyStyle(style);
            
            table.Style.Add(HtmlTextWriterStyle.Cursor, "pointer");
            
            table.CssClass = CssClass;

            // The header, when present, is row 0 and is left out of item styling and paging.
            int startIndex = 0;
            if (ShowHeader)
               startIndex = 1;

            bool alternate = false;
            // Rows alternate between ItemStyle and AlternatingItemStyle starting with ItemStyle,
            // so with a header the rows at indexes 1, 3 and 5 get ItemStyle.
            for (int i = startIndex; i < table.Rows.Count; i++) {
               if (alternate)
                  table.Rows[i].ApplyStyle(this.AlternatingItemStyle);
               else table.Rows[i].ApplyStyle(this.ItemStyle);

               alternate = !alternate;
            }

            // The header row counts toward the limit only so that the comparison below measures
            // data rows against MaxRows.
            int totalMaxRows = MaxRows;
            if (ShowHeader)
               totalMaxRows++;

            // Paging starts only when the data rows exceed MaxRows: with MaxRows 10, a header and
            // 15 data rows, 16 rows exceed 11.
            if (table.Rows.Count > totalMaxRows) {
               TableRow res = new TableRow();
               TableCell newCell = new TableCell();

               newCell.ColumnSpan = MaxColumns;
               newCell.Font.Size = new FontUnit(FontSize.Small);
               newCell.HorizontalAlign = HorizontalAlign.Center;
               // The Back and Forward links pass the table's client ID, the page size and whether
               // a header row is present, written as lowercase true or false for script, to the
               // pageBack and pageForward functions from the registered script include.
               newCell.Text = @"<a href=""#"" onclick=""javascript:pageBack('" + table.ClientID + @"'," + MaxRows.ToString() +
                                              ',' + ShowHeader.ToString().ToLower() + @");return false;"">Back</a>"+
                                              @" | <a href=""#"" onclick=""javascript:pageForward('" + table.ClientID +
                             @"'," + MaxRows.ToString() + ',' + ShowHeader.ToString().ToLower() + @");return false;"">Forward</a>";
               res.Cells.Add(newCell);

               // Rows past the first page are hidden; in the example above, rows 11 to 15 get
               // display:none.
               for (int i = startIndex + MaxRows; i < table.Rows.Count; i++) {
                  table.Rows[i].Style.Add(HtmlTextWriterStyle.Display, "none");
               }
               // The pager row is appended after styling, so it takes no item style and, lying
               // past the hidden rows, stays visible.
               table.Rows.Add(res);
            }

            // The table is rendered straight into the writer and never added to Controls, so it
            // exists only as markup.
            table.RenderControl(writer);
         }
      }

      /// <summary>
      /// Write out the HTML
      /// </summary>
      /// <param name="writer">Writer for rendering</param>
      protected override void Render(HtmlTextWriter writer) {
         //Write out data as a hidden input
         HtmlInputHidden hidData = new HtmlInputHidden();

         // ID and Name both use this suffix; LoadPostData reads the posted field under the same
         // name, and the script from RedrawSidebar finds it by the same ID.
         hidData.ID = this.ClientID + "data";
         hidData.Name = this.ClientID + "data";

         // LosFormatter with MAC enabled and keyed by UniqueID signs the serialized configuration,
         // so a changed value, or one copied from a control with another UniqueID, fails the check
         // when deserialized.
         hidData.Value = ProtectData(MapUtils.Serialize(this.data, typeof(SidebarConfiguration)));

         // The hidden field is written before the div, so replacing the div's innerHTML on the
         // client leaves the field in place.
         hidData.RenderControl(writer);


         // The div carries the control's ClientID, which RedrawSidebar's script uses to replace
         // its contents.
         writer.AddAttribute(HtmlTextWriterAttribute.Id, this.ClientID);
         writer.RenderBeginTag(HtmlTextWriterTag.Div);

         WriteTable(writer);

         writer.RenderEndTag();
      }
      /// <summary>
      /// Register sidebar script resources
      /// </summary>
      protected override void OnPreRender(EventArgs e) {
         base.OnPreRender(e);

         // Without this, the page would not call LoadPostData, because no posted field is named by
         // this control's UniqueID.
         this.Page.RegisterRequiresPostBack(this);

         // The include is keyed "MapScripts", so the script is registered once per page even with
         // several sidebars.
         if (!this.Page.ClientScript.IsClientScriptIncludeRegistered("MapScripts"))
            this.Page.ClientScript.RegisterClientScriptInclude("MapScripts",
               this.Page.ClientScript.GetWebResourceUrl(typeof(Sidebar), @"Tellelin.Map.mapscripts.js"));
      }
      #region IPostBackEventHandler Members

      void IPostBackEventHandler.RaisePostBackEvent(string eventArgument) {
         // Receives the argument built by CreatePostbackCode, such as an overlay ID, and passes it
         // unchanged to Submit subscribers; with no subscribers the postback is ignored.
         if (submitHandler != null)
            submitHandler(eventArgument);
      }

      #endregion

      #region IPostBackDataHandler Members
      bool IPostBackDataHandler.LoadPostData(string postDataKey, NameValueCollection postCollection) {
         // When the field is missing or empty, the configuration built from markup in this request
         // is kept.
         if (!string.IsNullOrEmpty(postCollection[this.ClientID + "data"])) {
            this.data = (SidebarConfiguration)MapUtils.DeSerialize(UnprotectData(postCollection[this.ClientID + "data"]), typeof(SidebarConfiguration));
         }

         // Tells the map which sidebar is linked to it by setting strSb to this control's ID; this
         // runs whenever a map ID is set, even when no data was posted.
         if (!string.IsNullOrEmpty(this.data.strMap))
            ((GoogleMap)MapUtils.FindControlRecursive(this.Page, data.strMap)).strSb = this.ID;

         // Returning false means the page never calls RaisePostDataChangedEvent, which is empty
         // anyway.
         return false;
      }

      void IPostBackDataHandler.RaisePostDataChangedEvent() {
      }

      private string ProtectData(string value) {
         // The MAC modifier is this control's UniqueID, so ProtectData and UnprotectData only
         // agree while the control keeps the same place in the page tree.
         LosFormatter formatter = new LosFormatter(true, this.UniqueID);
         StringWriter output = new StringWriter();
         formatter.Serialize(output, value);
         return output.ToString();
      }

      private string UnprotectData(string value) {
         // Deserialize throws when the MAC check fails, so a posted value that does not match
         // stops LoadPostData.
         LosFormatter formatter = new LosFormatter(true, this.UniqueID);
         return (string)formatter.Deserialize(value);
      }

      #endregion

      /// <summary>
      /// Creates script that redraws the sidebar client side when the map's overlays have changed
      /// </summary>
      public string RedrawSidebar() {
         // When the map's overlays have not changed, the empty string returned means no client
         // script is needed.
         if (((GoogleMap)MapUtils.FindControlRecursive(this.Page, this.data.strMap)).Overlays.StateChanged) {
            StringBuilder sb = new StringBuilder();
            StringWriter writer = new StringWriter(sb);
            HtmlTextWriter htw = new HtmlTextWriter(writer);
            this.WriteTable(htw);

            // Newlines, carriage returns and tabs are removed and double quotes are escaped so
            // that the markup fits inside a double-quoted script string; the hidden value is
            // refreshed at the same time so the next postback carries the current configuration.
            return string.Format("docGet('{0}').innerHTML = \"{1}\"; docGet('{0}data').value = '{2}'; ", this.ClientID,
                                 sb.ToString().Replace("\n", "").Replace("\r", "").Replace("\t", "").Replace("\"", "\\\""),
                                 ProtectData(MapUtils.Serialize(data, typeof(SidebarConfiguration))));
         }

         return string.Empty;
      }
      /// <summary>
      /// Create postback helper
      /// </summary>
      /// <param name="Item">Overlay whose ID is passed back</param>
      public string CreatePostbackCode(GoogleOverlay Item) {
         // The overlay's ID becomes the postback argument that RaisePostBackEvent hands to Submit
         // subscribers.
         return this.Page.ClientScript.GetPostBackEventReference(this, Item.ID);
      }
      /// <summary>
      /// Creates a postback reference for any kind of data in the string
      /// </summary>
      /// <param name="Argument">String with data</param>
      public string CreatePostbackCode(string Argument) {
         // Any string can be sent this way; it reaches Submit subscribers unchanged.
         return this.Page.ClientScript.GetPostBackEventReference(this, Argument);
      }

      #region Events
      /// <summary>
      /// Click for sidebar item
      /// </summary>
      public event SidebarHandler Click {
         add {
            // Subscribes without a lock: it reads the current delegate, combines it with the new
            // one, and swaps only if the field still holds what was read, retrying when another
            // thread changed it in between.
            SidebarHandler subscribers = this.clickHandler;
            SidebarHandler snapshot;
            do {
               snapshot = subscribers;
               SidebarHandler newSubscribers = (SidebarHandler)Delegate.Combine(snapshot, value);
               subscribers = System.Threading.Interlocked.CompareExchange(
                   ref this.clickHandler, newSubscribers, snapshot);
            } while (subscribers != snapshot);
         }
         // Same compare-and-swap loop as add, but using Delegate.Remove; removing a handler that
         // is not subscribed leaves the field unchanged.
         remove {
            SidebarHandler subscribers = this.clickHandler;
            SidebarHandler snapshot;
            do {
               snapshot = subscribers;
               SidebarHandler newSubscribers = (SidebarHandler)Delegate.Remove(snapshot, value);
               subscribers = System.Threading.Interlocked.CompareExchange(
                   ref this.clickHandler, newSubscribers, snapshot);
            } while (subscribers != snapshot);
         }
      }

      /// <summary>
      /// Mouseover for sidebar item
      /// </summary>
      public event SidebarHandler MouseOver {
         // Follows the same lock-free pattern as Click; the result supplies the cell's onmouseover
         // script.
         add {
            SidebarHandler subscribers = this.mouseOverHandler;
            SidebarHandler snapshot;
            do {
               snapshot = subscribers;
               SidebarHandler newSubscribers = (SidebarHandler)Delegate.Combine(snapshot, value);
               subscribers = System.Threading.Interlocked.CompareExchange(
                   ref this.mouseOverHandler, newSubscribers, snapshot);
            } while (subscribers != snapshot);
         }
         remove {
            SidebarHandler subscribers = this.mouseOverHandler;
            SidebarHandler snapshot;
            do {
               snapshot = subscribers;
               SidebarHandler newSubscribers = (SidebarHandler)Delegate.Remove(snapshot, value);
               subscribers = System.Threading.Interlocked.CompareExchange(
                   ref this.mouseOverHandler, newSubscribers, snapshot);
            } while (subscribers != snapshot);
         }
      }

      /// <summary>
      /// Mouseout for sidebar item
      /// </summary>
      public event SidebarHandler MouseOut {
         // Follows the same lock-free pattern as Click; the result supplies the cell's onmouseout
         // script.
         add {
            SidebarHandler subscribers = this.mouseOutHandler;
            SidebarHandler snapshot;
            do {
               snapshot = subscribers;
               SidebarHandler newSubscribers = (SidebarHandler)Delegate.Combine(snapshot, value);
               subscribers = System.Threading.Interlocked.CompareExchange(
                   ref this.mouseOutHandler, newSubscribers, snapshot);
            } while (subscribers != snapshot);
         }
         remove {
            SidebarHandler subscribers = this.mouseOutHandler;
            SidebarHandler snapshot;
            do {
               snapshot = subscribers;
               SidebarHandler newSubscribers = (SidebarHandler)Delegate.Remove(snapshot, value);
               subscribers = System.Threading.Interlocked.CompareExchange(
                   ref this.mouseOutHandler, newSubscribers, snapshot);
            } while (subscribers != snapshot);
         }
      }

      /// <summary>
      /// Double click for sidebar item
      /// </summary>
      public event SidebarHandler DoubleClick {
         // Follows the same lock-free pattern as Click; the result supplies the cell's ondblclick
         // script.
         add {
            SidebarHandler subscribers = this.doubleClickHandler;
            SidebarHandler snapshot;
            do {
               snapshot = subscribers;
               SidebarHandler newSubscribers = (SidebarHandler)Delegate.Combine(snapshot, value);
               subscribers = System.Threading.Interlocked.CompareExchange(
                   ref this.doubleClickHandler, newSubscribers, snapshot);
            } while (subscribers != snapshot);
         }
         remove {
            SidebarHandler subscribers = this.doubleClickHandler;
            SidebarHandler snapshot;
            do {
               snapshot = subscribers;
               SidebarHandler newSubscribers = (SidebarHandler)Delegate.Remove(snapshot, value);
               subscribers = System.Threading.Interlocked.CompareExchange(
                   ref this.doubleClickHandler, newSubscribers, snapshot);
            } while (subscribers != snapshot);
         }
      }

      /// <summary>
      /// Generic subscriber for listening to events
      /// </summary>
      public event SubmitHandler Submit {
         // Subscribers receive raw postback arguments from RaisePostBackEvent, using the same
         // lock-free add and remove pattern as the cell events.
         add {
            SubmitHandler subscribers = this.submitHandler;
            SubmitHandler snapshot;
            do {
               snapshot = subscribers;
               SubmitHandler newSubscribers = (SubmitHandler)System.Delegate.Combine(snapshot, value);
               subscribers = System.Threading.Interlocked.CompareExchange(
                   ref this.submitHandler, newSubscribers, snapshot);
            } while (subscribers != snapshot);
         }
         remove {
            SubmitHandler subscribers = this.submitHandler;
            SubmitHandler snapshot;
            do {
               snapshot = subscribers;
               SubmitHandler newSubscribers = (SubmitHandler)System.Delegate.Remove(snapshot, value);
               subscribers = System.Threading.Interlocked.CompareExchange(
                  ref this.submitHandler, newSubscribers, snapshot);
            } while (subscribers != snapshot);
         }
      } 
      #endregion
   }
}
