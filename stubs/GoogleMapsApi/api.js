// Stands in for Google's Maps JavaScript API v2 (http://maps.google.com/maps?file=api&v=2), which can't be had
// here. It holds the classes and functions that the Tellelin.Map controls' script and mapscripts.js call, and
// draws plainly: tiles as images from the image stand-in beside it (nginx-maps.conf), markers as positioned
// pins, lines and areas as SVG, controls as buttons, the info window as a box. The map pans by dragging,
// zooms by its controls, and raises the v2 events (load, click, move, movestart, moveend, zoomend,
// maptypechanged, addoverlay, removeoverlay, clearoverlays, infowindowopen/close, marker drag events).
(function () {
    var base = (document.currentScript ? document.currentScript.src : "").replace(/\/maps\?.*$/, "");
    var SVG = "http://www.w3.org/2000/svg";

    function el(tag, style, parent) {
        var e = document.createElement(tag);
        if (style) e.style.cssText = style;
        if (parent) parent.appendChild(e);
        return e;
    }

    // --- Events ---
    var GEvent = window.GEvent = {
        addListener: function (source, name, fn) {
            var all = source.__listeners || (source.__listeners = {});
            var listener = { source: source, name: name, fn: fn };
            (all[name] || (all[name] = [])).push(listener);
            return listener;
        },
        addDomListener: function (source, name, fn) {
            source.addEventListener(name, fn, false);
            return { source: source, name: name, fn: fn, dom: true };
        },
        removeListener: function (listener) {
            if (listener.dom) { listener.source.removeEventListener(listener.name, listener.fn, false); return; }
            var list = (listener.source.__listeners || {})[listener.name] || [];
            var i = list.indexOf(listener);
            if (i >= 0) list.splice(i, 1);
        },
        clearListeners: function (source, name) {
            if (source.__listeners) delete source.__listeners[name];
        },
        trigger: function (source, name) {
            var args = Array.prototype.slice.call(arguments, 2);
            var list = ((source.__listeners || {})[name] || []).slice();
            for (var i = 0; i < list.length; i++) list[i].fn.apply(source, args);
        },
        bind: function (source, name, object, method) {
            return GEvent.addListener(source, name, function () { return method.apply(object, arguments); });
        },
        callback: function (object, method) {
            return function () { return method.apply(object, arguments); };
        }
    };

    // --- Geometry ---
    function GLatLng(lat, lng) { this.y = lat; this.x = lng; }
    GLatLng.prototype.lat = function () { return this.y; };
    GLatLng.prototype.lng = function () { return this.x; };
    GLatLng.prototype.equals = function (o) { return o && o.y == this.y && o.x == this.x; };
    GLatLng.prototype.toUrlValue = function () { return this.y.toFixed(6) + "," + this.x.toFixed(6); };
    GLatLng.prototype.toString = function () { return "(" + this.y + ", " + this.x + ")"; };
    GLatLng.prototype.distanceFrom = function (o) {
        var r = Math.PI / 180, a = Math.sin((o.y - this.y) * r / 2), b = Math.sin((o.x - this.x) * r / 2);
        return 2 * 6378137 * Math.asin(Math.sqrt(a * a + Math.cos(this.y * r) * Math.cos(o.y * r) * b * b));
    };

    function GLatLngBounds(sw, ne) {
        this.sw = sw ? new GLatLng(sw.lat(), sw.lng()) : null;
        this.ne = ne ? new GLatLng(ne.lat(), ne.lng()) : null;
    }
    GLatLngBounds.prototype.getSouthWest = function () { return this.sw; };
    GLatLngBounds.prototype.getNorthEast = function () { return this.ne; };
    GLatLngBounds.prototype.getCenter = function () { return new GLatLng((this.sw.y + this.ne.y) / 2, (this.sw.x + this.ne.x) / 2); };
    GLatLngBounds.prototype.isEmpty = function () { return !this.sw; };
    GLatLngBounds.prototype.extend = function (p) {
        if (!this.sw) { this.sw = new GLatLng(p.y, p.x); this.ne = new GLatLng(p.y, p.x); return; }
        this.sw = new GLatLng(Math.min(this.sw.y, p.y), Math.min(this.sw.x, p.x));
        this.ne = new GLatLng(Math.max(this.ne.y, p.y), Math.max(this.ne.x, p.x));
    };
    GLatLngBounds.prototype.containsLatLng = function (p) {
        return !!this.sw && p.y >= this.sw.y && p.y <= this.ne.y && p.x >= this.sw.x && p.x <= this.ne.x;
    };
    GLatLngBounds.prototype.toString = function () { return "(" + this.sw + ", " + this.ne + ")"; };

    function GPoint(x, y) { this.x = x; this.y = y; }
    GPoint.prototype.toString = function () { return "(" + this.x + ", " + this.y + ")"; };
    function GSize(w, h) { this.width = w; this.height = h; }
    GSize.prototype.toString = function () { return "(" + this.width + ", " + this.height + ")"; };

    // Mercator projection: world pixels at a zoom level, 256 pixels a tile.
    function GMercatorProjection(levels) { this.levels = levels; }
    GMercatorProjection.prototype.fromLatLngToPixel = function (p, zoom) {
        var size = 256 * Math.pow(2, zoom), s = Math.sin(Math.max(-85.05, Math.min(85.05, p.lat())) * Math.PI / 180);
        return new GPoint((p.lng() + 180) / 360 * size, (0.5 - Math.log((1 + s) / (1 - s)) / (4 * Math.PI)) * size);
    };
    GMercatorProjection.prototype.fromPixelToLatLng = function (px, zoom) {
        var size = 256 * Math.pow(2, zoom), n = Math.PI - 2 * Math.PI * px.y / size;
        return new GLatLng(180 / Math.PI * Math.atan(0.5 * (Math.exp(n) - Math.exp(-n))), px.x / size * 360 - 180);
    };
    GMercatorProjection.prototype.tileCheckRange = function () { return true; };
    GMercatorProjection.prototype.getWrapWidth = function (zoom) { return 256 * Math.pow(2, zoom); };

    // --- Map types and tile layers ---
    function GCopyright(id, bounds, minZoom, text) { this.id = id; this.bounds = bounds; this.minZoom = minZoom; this.text = text; }
    function GCopyrightCollection(prefix) { this.prefix = prefix; this.copyrights = []; }
    GCopyrightCollection.prototype.addCopyright = function (c) { this.copyrights.push(c); };
    GCopyrightCollection.prototype.getCopyrightNotice = function () {
        var t = []; for (var i = 0; i < this.copyrights.length; i++) t.push(this.copyrights[i].text);
        return this.prefix + " " + t.join(", ");
    };

    function GTileLayer(copyrights, minZoom, maxZoom) { this.copyrights = copyrights; this.minZoom = minZoom; this.maxZoom = maxZoom; }
    GTileLayer.prototype.minResolution = function () { return this.minZoom; };
    GTileLayer.prototype.maxResolution = function () { return this.maxZoom; };
    GTileLayer.prototype.getTileUrl = function (tile, zoom) { return base + "/mt?x=" + tile.x + "&y=" + tile.y + "&z=" + zoom; };
    GTileLayer.prototype.isPng = function () { return false; };
    GTileLayer.prototype.getOpacity = function () { return 1; };
    GTileLayer.prototype.getCopyright = function () { return this.copyrights; };

    function GMapType(layers, projection, name, opts) {
        this.layers = layers; this.projection = projection; this.name = name; this.opts = opts || {};
    }
    GMapType.prototype.getTileLayers = function () { return this.layers; };
    GMapType.prototype.getProjection = function () { return this.projection; };
    GMapType.prototype.getName = function () { return this.name; };
    GMapType.prototype.getMinimumResolution = function () { return this.opts.minResolution || 0; };
    GMapType.prototype.getMaximumResolution = function () { return this.opts.maxResolution || 19; };

    function builtIn(name, color) {
        var layer = new GTileLayer(new GCopyrightCollection(""), 0, 19);
        if (color) layer.getTileUrl = function (t, z) { return base + "/mt?x=" + t.x + "&y=" + t.y + "&z=" + z + "&t=" + color; };
        return new GMapType([layer], new GMercatorProjection(20), name, {});
    }

    // --- Overlays ---
    function GOverlay() { }
    GOverlay.prototype.initialize = function (map) { this.map = map; };
    GOverlay.prototype.remove = function () { if (this.node && this.node.parentNode) this.node.parentNode.removeChild(this.node); this.node = null; };
    GOverlay.prototype.redraw = function () { };
    GOverlay.prototype.hide = function () { this.hidden = true; if (this.node) this.node.style.display = "none"; };
    GOverlay.prototype.show = function () { this.hidden = false; if (this.node) this.node.style.display = ""; };
    GOverlay.prototype.isHidden = function () { return !!this.hidden; };

    function GIcon(copy, image) {
        if (copy) for (var k in copy) this[k] = copy[k];
        if (image) this.image = image;
    }

    function GMarker(point, opts) {
        this.point = point;
        // The second argument is either the marker's options or its icon.
        this.opts = opts instanceof GIcon ? { icon: opts } : (opts || {});
    }
    GMarker.prototype = new GOverlay();
    GMarker.prototype.getPoint = function () { return this.point; };
    GMarker.prototype.getLatLng = GMarker.prototype.getPoint;
    GMarker.prototype.setPoint = function (p) { this.point = p; this.redraw(); };
    GMarker.prototype.setLatLng = GMarker.prototype.setPoint;
    GMarker.prototype.getIcon = function () { return this.opts.icon; };
    GMarker.prototype.setImage = function (url) { if (this.img) this.img.src = url; };
    GMarker.prototype.getTitle = function () { return this.opts.title || this.opts.name; };
    GMarker.prototype.draggable = function () { return !!this.opts.draggable; };
    GMarker.prototype.initialize = function (map) {
        var marker = this, icon = this.opts.icon;
        this.map = map;
        this.node = el("div", "position:absolute;cursor:pointer;", map.markerPane);
        this.node.title = this.getTitle() || "";
        this.node.className = "gmarker";
        if (icon && icon.image) {
            this.img = el("img", "display:block;", this.node);
            this.img.src = icon.image;
            var s = icon.iconSize || new GSize(20, 34), a = icon.iconAnchor || new GPoint(s.width / 2, s.height);
            this.img.style.width = s.width + "px"; this.img.style.height = s.height + "px";
            this.anchor = a;
        } else {
            // A plain pin: a red circle on a stem, its foot on the point.
            this.node.innerHTML = '<svg xmlns="' + SVG + '" width="20" height="34"><path d="M10 33L4 16A8 8 0 1 1 16 16Z" fill="#e33" stroke="#900"/><circle cx="10" cy="10" r="3" fill="#fff"/></svg>';
            this.anchor = new GPoint(10, 34);
        }
        this.node.addEventListener("mousedown", function (ev) {
            ev.stopPropagation();
            ev.preventDefault();
            var start = { x: ev.clientX, y: ev.clientY }, moved = false, from = map.fromLatLngToContainerPixel(marker.point);
            function move(e) {
                if (!marker.opts.draggable) return;
                if (!moved) GEvent.trigger(marker, "dragstart", marker.point);
                moved = true;
                marker.point = map.fromContainerPixelToLatLng(new GPoint(from.x + e.clientX - start.x, from.y + e.clientY - start.y));
                marker.redraw();
                GEvent.trigger(marker, "drag", marker.point);
            }
            function up() {
                document.removeEventListener("mousemove", move, true);
                document.removeEventListener("mouseup", up, true);
                if (moved) { GEvent.trigger(marker, "dragend", marker.point); return; }
                GEvent.trigger(marker, "click", marker.point);
                GEvent.trigger(map, "click", marker, null);
            }
            document.addEventListener("mousemove", move, true);
            document.addEventListener("mouseup", up, true);
        }, false);
        this.node.addEventListener("click", function (ev) { ev.stopPropagation(); }, false);
        this.node.addEventListener("dblclick", function (ev) { ev.stopPropagation(); GEvent.trigger(marker, "dblclick", marker.point); }, false);
        this.node.addEventListener("mouseover", function () { GEvent.trigger(marker, "mouseover", marker.point); }, false);
        this.node.addEventListener("mouseout", function () { GEvent.trigger(marker, "mouseout", marker.point); }, false);
        if (this.hidden) this.hide();
    };
    GMarker.prototype.redraw = function () {
        if (!this.node) return;
        var p = this.map.fromLatLngToContainerPixel(this.point);
        this.node.style.left = Math.round(p.x - this.anchor.x) + "px";
        this.node.style.top = Math.round(p.y - this.anchor.y) + "px";
    };
    GMarker.prototype.remove = function () { GOverlay.prototype.remove.call(this); GEvent.trigger(this, "remove"); };
    GMarker.prototype.openInfoWindowHtml = function (html, opts) { this.map.openInfoWindowHtml(this.point, html, opts, this); };
    GMarker.prototype.openInfoWindow = function (node, opts) { this.map.openInfoWindow(this.point, node, opts, this); };
    GMarker.prototype.openInfoWindowTabsHtml = function (tabs, opts) { this.map.openInfoWindowTabsHtml(this.point, tabs, opts, this); };
    GMarker.prototype.openInfoWindowTabs = function (tabs, opts) { this.map.openInfoWindowTabs(this.point, tabs, opts, this); };
    GMarker.prototype.showMapBlowup = function (opts) { this.map.showMapBlowup(this.point, opts, this); };
    GMarker.prototype.closeInfoWindow = function () { this.map.closeInfoWindow(); };

    // Lines and areas: an SVG path in the map's overlay layer.
    function GPolyline(points, color, weight, opacity, opts) {
        this.points = points; this.color = color || "#0000ff"; this.weight = weight || 5;
        this.opacity = opacity === undefined ? 0.45 : opacity; this.opts = opts || {};
    }
    GPolyline.prototype = new GOverlay();
    GPolyline.prototype.closed = false;
    GPolyline.prototype.getVertexCount = function () { return this.points.length; };
    GPolyline.prototype.getVertex = function (i) { return this.points[i]; };
    GPolyline.prototype.getBounds = function () {
        var b = new GLatLngBounds(); for (var i = 0; i < this.points.length; i++) b.extend(this.points[i]); return b;
    };
    GPolyline.prototype.enableEditing = function () { this.editing = true; };
    GPolyline.prototype.disableEditing = function () { this.editing = false; };
    GPolyline.prototype.initialize = function (map) {
        var line = this;
        this.map = map;
        this.node = document.createElementNS(SVG, "path");
        this.node.setAttribute("stroke", this.color);
        this.node.setAttribute("stroke-width", this.weight);
        this.node.setAttribute("stroke-opacity", this.opacity);
        this.node.setAttribute("stroke-linejoin", "round");
        this.node.setAttribute("fill", this.fillColor || "none");
        if (this.fillColor) this.node.setAttribute("fill-opacity", this.fillOpacity);
        this.node.style.pointerEvents = "visiblePainted";
        this.node.style.cursor = "pointer";
        this.node.addEventListener("mousedown", function (ev) { ev.stopPropagation(); }, false);
        this.node.addEventListener("click", function (ev) {
            ev.stopPropagation();
            var p = map.eventLatLng(ev);
            GEvent.trigger(line, "click", p);
            GEvent.trigger(map, "click", line, null);
        }, false);
        map.svg.appendChild(this.node);
        if (this.hidden) this.hide();
    };
    GPolyline.prototype.redraw = function () {
        if (!this.node) return;
        var d = [];
        for (var i = 0; i < this.points.length; i++) {
            var p = this.map.fromLatLngToContainerPixel(this.points[i]);
            d.push((i ? "L" : "M") + p.x.toFixed(1) + " " + p.y.toFixed(1));
        }
        this.node.setAttribute("d", d.join("") + (this.closed ? "Z" : ""));
    };
    GPolyline.fromEncoded = function (o) {
        var pts = [], s = o.points, i = 0, lat = 0, lng = 0;
        while (i < s.length) {
            var v = [0, 0];
            for (var k = 0; k < 2; k++) {
                var shift = 0, result = 0, b;
                do { b = s.charCodeAt(i++) - 63; result |= (b & 0x1f) << shift; shift += 5; } while (b >= 0x20);
                v[k] = (result & 1) ? ~(result >> 1) : (result >> 1);
            }
            lat += v[0]; lng += v[1];
            pts.push(new GLatLng(lat * 1e-5, lng * 1e-5));
        }
        return new GPolyline(pts, o.color, o.weight, o.opacity);
    };

    function GPolygon(points, strokeColor, strokeWeight, strokeOpacity, fillColor, fillOpacity, opts) {
        GPolyline.call(this, points, strokeColor, strokeWeight, strokeOpacity, opts);
        this.fillColor = fillColor || "#0055ff"; this.fillOpacity = fillOpacity === undefined ? 0.2 : fillOpacity;
    }
    GPolygon.prototype = new GPolyline([]);
    GPolygon.prototype.closed = true;
    GPolygon.fromEncoded = function (o) {
        var line = GPolyline.fromEncoded(o.polylines ? o.polylines[0] : o);
        return new GPolygon(line.points, line.color, line.weight, line.opacity, o.color, o.opacity);
    };

    // A KML or GeoRSS file: its points become markers and its lines polylines.
    function GGeoXml(url) { this.url = url; this.parts = []; }
    GGeoXml.prototype = new GOverlay();
    GGeoXml.prototype.initialize = function (map) {
        var xml = this;
        this.map = map;
        GDownloadUrl(this.url, function (text) {
            if (!text) return;
            var doc = new DOMParser().parseFromString(text, "text/xml"), marks = doc.getElementsByTagName("Placemark");
            for (var i = 0; i < marks.length; i++) {
                var c = marks[i].getElementsByTagName("coordinates")[0], pts = [];
                if (!c) continue;
                var list = c.textContent.trim().split(/\s+/);
                for (var j = 0; j < list.length; j++) { var v = list[j].split(","); pts.push(new GLatLng(parseFloat(v[1]), parseFloat(v[0]))); }
                var part = pts.length == 1 ? new GMarker(pts[0]) : new GPolyline(pts, "#aa33aa", 3, 0.8);
                xml.parts.push(part);
                map.addOverlay(part);
            }
            GEvent.trigger(xml, "load");
        });
    };
    GGeoXml.prototype.remove = function () { for (var i = 0; i < this.parts.length; i++) this.map.removeOverlay(this.parts[i]); this.parts = []; };
    GGeoXml.prototype.hide = function () { this.hidden = true; for (var i = 0; i < this.parts.length; i++) this.parts[i].hide(); };
    GGeoXml.prototype.show = function () { this.hidden = false; for (var i = 0; i < this.parts.length; i++) this.parts[i].show(); };
    GGeoXml.prototype.loadedCorrectly = function () { return true; };

    // Layers with no data here: they draw a label naming themselves.
    function labelOverlay(text) {
        var o = new GOverlay();
        o.initialize = function (map) { this.map = map; this.node = el("div", "position:absolute;right:4px;top:4px;background:#fff;font:11px sans-serif;padding:1px 3px;", map.floatPane); this.node.innerHTML = text; };
        return o;
    }
    function GTrafficOverlay() { return labelOverlay("traffic"); }
    function GStreetviewOverlay() { return labelOverlay("street view"); }
    function GTileLayerOverlay(layer) { this.layer = layer; }
    GTileLayerOverlay.prototype = new GOverlay();
    GTileLayerOverlay.prototype.initialize = function (map) { this.map = map; this.node = el("div", "position:absolute;left:0;top:0;", map.tilePane); };
    GTileLayerOverlay.prototype.redraw = function () { if (this.node) this.map.drawTiles(this.node, [this.layer]); };

    function GInfoWindowTab(label, content) { this.label = label; this.content = content; }

    // --- Controls ---
    var G_ANCHOR_TOP_RIGHT = 1, G_ANCHOR_TOP_LEFT = 0, G_ANCHOR_BOTTOM_RIGHT = 3, G_ANCHOR_BOTTOM_LEFT = 2;
    function GControlPosition(anchor, offset) { this.anchor = anchor; this.offset = offset; }
    function GControl(printable, selectable) { }
    GControl.prototype.getDefaultPosition = function () { return new GControlPosition(G_ANCHOR_TOP_LEFT, new GSize(7, 7)); };
    GControl.prototype.printable = function () { return true; };
    GControl.prototype.selectable = function () { return false; };
    GControl.prototype.allowSetVisibility = function () { return true; };

    function button(parent, text, title, fn) {
        var b = el("div", "width:18px;height:18px;margin:1px;background:#fff;border:1px solid #667;font:bold 12px sans-serif;text-align:center;line-height:18px;cursor:pointer;", parent);
        b.innerHTML = text; b.title = title;
        b.addEventListener("mousedown", function (ev) { ev.stopPropagation(); }, false);
        b.addEventListener("click", function (ev) { ev.stopPropagation(); fn(); }, false);
        return b;
    }
    function zoomButtons(map, box) {
        button(box, "+", "Zoom in", function () { map.zoomIn(); });
        button(box, "&minus;", "Zoom out", function () { map.zoomOut(); });
    }
    function GSmallZoomControl() { }
    GSmallZoomControl.prototype = new GControl();
    GSmallZoomControl.prototype.initialize = function (map) { var box = el("div", ""); zoomButtons(map, box); map.getContainer().appendChild(box); return box; };
    function GLargeMapControl() { }
    GLargeMapControl.prototype = new GControl();
    GLargeMapControl.prototype.initialize = function (map) {
        var box = el("div", "");
        button(box, "&uarr;", "Pan up", function () { map.panBy(new GSize(0, 100)); });
        button(box, "&larr;", "Pan left", function () { map.panBy(new GSize(100, 0)); });
        button(box, "&rarr;", "Pan right", function () { map.panBy(new GSize(-100, 0)); });
        button(box, "&darr;", "Pan down", function () { map.panBy(new GSize(0, -100)); });
        zoomButtons(map, box);
        map.getContainer().appendChild(box);
        return box;
    };
    var GSmallMapControl = function () { };
    GSmallMapControl.prototype = GLargeMapControl.prototype;
    function GMapTypeControl() { }
    GMapTypeControl.prototype = new GControl();
    GMapTypeControl.prototype.getDefaultPosition = function () { return new GControlPosition(G_ANCHOR_TOP_RIGHT, new GSize(7, 7)); };
    GMapTypeControl.prototype.initialize = function (map) {
        var box = el("div", "white-space:nowrap;"), types = map.getMapTypes(), buttons = [];
        function mark() { for (var i = 0; i < buttons.length; i++) buttons[i].style.fontWeight = types[i] == map.getCurrentMapType() ? "bold" : "normal"; }
        for (var i = 0; i < types.length; i++) (function (t) {
            var b = el("span", "display:inline-block;margin-left:2px;padding:1px 5px;background:#fff;border:1px solid #667;font:12px sans-serif;cursor:pointer;", box);
            b.innerHTML = t.getName();
            b.addEventListener("mousedown", function (ev) { ev.stopPropagation(); }, false);
            b.addEventListener("click", function (ev) { ev.stopPropagation(); map.setMapType(t); }, false);
            buttons.push(b);
        })(types[i]);
        GEvent.addListener(map, "maptypechanged", mark);
        mark();
        map.getContainer().appendChild(box);
        return box;
    };
    function GOverviewMapControl(size) { this.size = size || new GSize(120, 120); }
    GOverviewMapControl.prototype = new GControl();
    GOverviewMapControl.prototype.getDefaultPosition = function () { return new GControlPosition(G_ANCHOR_BOTTOM_RIGHT, new GSize(0, 0)); };
    GOverviewMapControl.prototype.initialize = function (map) {
        var box = el("div", "width:" + this.size.width + "px;height:" + this.size.height + "px;border:1px solid #667;background:#fff;", map.getContainer());
        this.overview = new GMap2(box, { mapTypes: [map.getCurrentMapType()] });
        var ov = this.overview;
        ov.setCenter(map.getCenter(), Math.max(0, map.getZoom() - 4));
        GEvent.addListener(map, "move", function () { ov.setCenter(map.getCenter(), Math.max(0, map.getZoom() - 4)); });
        return box;
    };
    GOverviewMapControl.prototype.hide = function () { };
    GOverviewMapControl.prototype.show = function () { };
    GOverviewMapControl.prototype.getOverviewMap = function () { return this.overview; };
    function GScaleControl() { }
    GScaleControl.prototype = new GControl();
    GScaleControl.prototype.initialize = function (map) { var box = el("div", "font:11px sans-serif;background:#fff;", map.getContainer()); box.innerHTML = "scale"; return box; };
    function GKeyboardHandler(map) {
        document.addEventListener("keydown", function (ev) {
            var d = { 37: [100, 0], 38: [0, 100], 39: [-100, 0], 40: [0, -100] }[ev.keyCode];
            if (d) map.panBy(new GSize(d[0], d[1]));
            if (ev.key == "+") map.zoomIn();
            if (ev.key == "-") map.zoomOut();
        }, false);
    }

    // --- The map ---
    function GMap2(container, opts) {
        var map = this;
        opts = opts || {};
        this.container = container;
        this.types = opts.mapTypes || [G_NORMAL_MAP, G_SATELLITE_MAP, G_HYBRID_MAP];
        this.type = this.types[0];
        this.overlays = [];
        this.controls = [];
        this.zoom = 0;
        this.flags = { dragging: true, infoWindow: true, doubleClickZoom: false, continuousZoom: false, scrollWheelZoom: false };
        container.innerHTML = "";
        container.style.position = "relative";
        container.style.overflow = "hidden";
        container.style.background = "#e5e3df";
        if (opts.size) { container.style.width = opts.size.width + "px"; container.style.height = opts.size.height + "px"; }
        this.tilePane = el("div", "position:absolute;left:0;top:0;width:100%;height:100%;", container);
        this.svg = document.createElementNS(SVG, "svg");
        this.svg.style.cssText = "position:absolute;left:0;top:0;width:100%;height:100%;pointer-events:none;";
        container.appendChild(this.svg);
        this.markerPane = el("div", "position:absolute;left:0;top:0;", container);
        this.floatPane = el("div", "position:absolute;left:0;top:0;", container);
        container.addEventListener("mousedown", function (ev) {
            if (ev.button != 0) return;
            ev.preventDefault();
            var start = { x: ev.clientX, y: ev.clientY }, centre = map.worldCenter(), moved = false;
            function move(e) {
                if (!map.flags.dragging) return;
                if (!moved) { moved = true; GEvent.trigger(map, "movestart"); }
                map.center = map.projection().fromPixelToLatLng(new GPoint(centre.x - (e.clientX - start.x), centre.y - (e.clientY - start.y)), map.zoom);
                map.redraw();
                GEvent.trigger(map, "move");
            }
            function up(e) {
                document.removeEventListener("mousemove", move, true);
                document.removeEventListener("mouseup", up, true);
                if (moved) { GEvent.trigger(map, "moveend"); return; }
                GEvent.trigger(map, "click", null, map.eventLatLng(e));
            }
            document.addEventListener("mousemove", move, true);
            document.addEventListener("mouseup", up, true);
        }, false);
        container.addEventListener("dblclick", function (ev) {
            var p = map.eventLatLng(ev);
            GEvent.trigger(map, "dblclick", null, p);
            if (map.flags.doubleClickZoom) map.setCenter(p, map.zoom + 1);
        }, false);
        container.addEventListener("contextmenu", function (ev) {
            ev.preventDefault();
            var r = container.getBoundingClientRect();
            GEvent.trigger(map, "singlerightclick", new GPoint(ev.clientX - r.left, ev.clientY - r.top), null, null);
        }, false);
        container.addEventListener("wheel", function (ev) {
            if (!map.flags.scrollWheelZoom) return;
            ev.preventDefault();
            if (ev.deltaY < 0) map.zoomIn(); else map.zoomOut();
        }, false);
    }
    var M = GMap2.prototype;
    M.projection = function () { return this.type.getProjection() || new GMercatorProjection(20); };
    M.worldCenter = function () { return this.projection().fromLatLngToPixel(this.center, this.zoom); };
    M.getSize = function () { return new GSize(this.container.clientWidth, this.container.clientHeight); };
    M.getContainer = function () { return this.container; };
    M.isLoaded = function () { return !!this.center; };
    M.fromLatLngToContainerPixel = function (p) {
        var w = this.projection().fromLatLngToPixel(p, this.zoom), c = this.worldCenter(), s = this.getSize();
        return new GPoint(w.x - c.x + s.width / 2, w.y - c.y + s.height / 2);
    };
    M.fromLatLngToDivPixel = M.fromLatLngToContainerPixel;
    M.fromContainerPixelToLatLng = function (px) {
        var c = this.worldCenter(), s = this.getSize();
        return this.projection().fromPixelToLatLng(new GPoint(c.x + px.x - s.width / 2, c.y + px.y - s.height / 2), this.zoom);
    };
    M.fromDivPixelToLatLng = M.fromContainerPixelToLatLng;
    M.eventLatLng = function (ev) {
        var r = this.container.getBoundingClientRect();
        return this.fromContainerPixelToLatLng(new GPoint(ev.clientX - r.left, ev.clientY - r.top));
    };
    M.getCenter = function () { return this.center; };
    M.getZoom = function () { return this.zoom; };
    M.getBounds = function () {
        var s = this.getSize();
        return new GLatLngBounds(this.fromContainerPixelToLatLng(new GPoint(0, s.height)), this.fromContainerPixelToLatLng(new GPoint(s.width, 0)));
    };
    M.getBoundsZoomLevel = function (b) {
        var s = this.getSize();
        for (var z = 19; z > 0; z--) {
            var p = this.projection(), a = p.fromLatLngToPixel(b.getSouthWest(), z), c = p.fromLatLngToPixel(b.getNorthEast(), z);
            if (c.x - a.x <= s.width && a.y - c.y <= s.height) return z;
        }
        return 0;
    };
    M.setCenter = function (center, zoom, type) {
        var first = !this.center, old = this.zoom;
        if (type) this.type = type;
        this.center = center;
        if (zoom !== undefined && zoom !== null) this.zoom = zoom;
        this.redraw();
        if (first) GEvent.trigger(this, "load");
        GEvent.trigger(this, "move");
        if (!first && old != this.zoom) GEvent.trigger(this, "zoomend", old, this.zoom);
        GEvent.trigger(this, "moveend");
    };
    M.panTo = function (center) { GEvent.trigger(this, "movestart"); this.setCenter(center); };
    M.panBy = function (d) {
        var c = this.worldCenter();
        this.panTo(this.projection().fromPixelToLatLng(new GPoint(c.x - d.width, c.y - d.height), this.zoom));
    };
    M.panDirection = function (dx, dy) { this.panBy(new GSize(dx * 100, dy * 100)); };
    M.setZoom = function (zoom) {
        var old = this.zoom;
        zoom = Math.max(0, Math.min(19, zoom));
        if (zoom == old) return;
        GEvent.trigger(this, "zooming");
        this.zoom = zoom;
        this.redraw();
        GEvent.trigger(this, "move");
        GEvent.trigger(this, "zoomend", old, zoom);
        GEvent.trigger(this, "moveend");
    };
    M.zoomIn = function () { this.setZoom(this.zoom + 1); };
    M.zoomOut = function () { this.setZoom(this.zoom - 1); };
    M.savePosition = function () { this.saved = { center: this.center, zoom: this.zoom }; };
    M.returnToSavedPosition = function () { if (this.saved) this.setCenter(this.saved.center, this.saved.zoom); };
    M.checkResize = function () { this.redraw(); };
    M.getMapTypes = function () { return this.types; };
    M.addMapType = function (t) { this.types.push(t); };
    M.removeMapType = function (t) { var i = this.types.indexOf(t); if (i >= 0) this.types.splice(i, 1); };
    M.getCurrentMapType = function () { return this.type; };
    M.setMapType = function (t) {
        if (!t || t == this.type) return;
        this.type = t;
        if (this.center) this.redraw();
        GEvent.trigger(this, "maptypechanged");
    };
    var flags = { Dragging: "dragging", InfoWindow: "infoWindow", DoubleClickZoom: "doubleClickZoom", ContinuousZoom: "continuousZoom", ScrollWheelZoom: "scrollWheelZoom" };
    for (var f in flags) (function (name, key) {
        M["enable" + name] = function () { this.flags[key] = true; };
        M["disable" + name] = function () { this.flags[key] = false; };
    })(f, flags[f]);
    M.draggingEnabled = function () { return this.flags.dragging; };
    M.infoWindowEnabled = function () { return this.flags.infoWindow; };
    M.doubleClickZoomEnabled = function () { return this.flags.doubleClickZoom; };
    M.continuousZoomEnabled = function () { return this.flags.continuousZoom; };
    M.scrollWheelZoomEnabled = function () { return this.flags.scrollWheelZoom; };

    M.addOverlay = function (o) {
        this.overlays.push(o);
        o.initialize(this);
        if (this.center) o.redraw(true);
        GEvent.trigger(this, "addoverlay", o);
    };
    M.removeOverlay = function (o) {
        var i = this.overlays.indexOf(o);
        if (i < 0) return;
        this.overlays.splice(i, 1);
        o.remove();
        GEvent.trigger(this, "removeoverlay", o);
    };
    M.clearOverlays = function () {
        var all = this.overlays.slice();
        for (var i = 0; i < all.length; i++) { all[i].remove(); }
        this.overlays = [];
        this.closeInfoWindow();
        GEvent.trigger(this, "clearoverlays");
    };
    M.addControl = function (c, pos) {
        var node = c.initialize(this);
        pos = pos || c.getDefaultPosition();
        if (node) {
            node.style.position = "absolute";
            node.style.zIndex = 10;
            var a = pos.anchor, o = pos.offset || new GSize(0, 0);
            node.style[a == G_ANCHOR_TOP_RIGHT || a == G_ANCHOR_BOTTOM_RIGHT ? "right" : "left"] = o.width + "px";
            node.style[a == G_ANCHOR_BOTTOM_LEFT || a == G_ANCHOR_BOTTOM_RIGHT ? "bottom" : "top"] = o.height + "px";
            if (node.parentNode != this.container) this.container.appendChild(node);
        }
        this.controls.push({ control: c, node: node });
    };
    M.removeControl = function (c) {
        for (var i = 0; i < this.controls.length; i++) {
            if (this.controls[i].control == c) {
                var n = this.controls[i].node;
                if (n && n.parentNode) n.parentNode.removeChild(n);
                this.controls.splice(i, 1);
                return;
            }
        }
    };

    // Draws the tiles of the given layers that cover the map into a pane.
    M.drawTiles = function (pane, layers) {
        var c = this.worldCenter(), s = this.getSize(), z = this.zoom, n = Math.pow(2, z);
        var left = c.x - s.width / 2, top = c.y - s.height / 2, html = [];
        for (var l = 0; l < layers.length; l++) {
            var layer = layers[l], opacity = layer.getOpacity ? layer.getOpacity() : 1;
            for (var ty = Math.floor(top / 256); ty <= Math.floor((top + s.height) / 256); ty++) {
                if (ty < 0 || ty >= n) continue;
                for (var tx = Math.floor(left / 256); tx <= Math.floor((left + s.width) / 256); tx++) {
                    var url = layer.getTileUrl(new GPoint(((tx % n) + n) % n, ty), z);
                    html.push('<img src="' + url + '" style="position:absolute;width:256px;height:256px;left:' + Math.round(tx * 256 - left) +
                        'px;top:' + Math.round(ty * 256 - top) + 'px;opacity:' + opacity + '" alt="" />');
                }
            }
        }
        pane.innerHTML = html.join("");
    };
    M.redraw = function () {
        if (!this.center) return;
        if (!this.tiles) this.tiles = el("div", "position:absolute;left:0;top:0;", this.tilePane);
        this.drawTiles(this.tiles, this.type.getTileLayers());
        for (var i = 0; i < this.overlays.length; i++) this.overlays[i].redraw(true);
        if (this.info) this.placeInfoWindow();
    };

    // --- Info window ---
    M.openInfoWindowHtml = function (point, html, opts, anchor) {
        var box = el("div", "");
        box.innerHTML = html;
        this.openInfoWindow(point, box, opts, anchor);
    };
    M.openInfoWindow = function (point, node, opts, anchor) {
        if (!this.flags.infoWindow) return;
        var map = this;
        this.closeInfoWindow();
        var box = el("div", "position:absolute;background:#fff;border:1px solid #555;padding:6px 18px 6px 6px;font:12px sans-serif;width:max-content;max-width:" +
            ((opts && opts.maxWidth) || 240) + "px;box-shadow:2px 2px 4px rgba(0,0,0,.3);", this.floatPane);
        box.className = "ginfowindow";
        box.appendChild(typeof node == "string" ? document.createTextNode(node) : node);
        var close = el("div", "position:absolute;right:4px;top:2px;cursor:pointer;font-weight:bold;", box);
        close.innerHTML = "&times;";
        close.addEventListener("click", function (ev) { ev.stopPropagation(); map.closeInfoWindow(); }, false);
        box.addEventListener("mousedown", function (ev) { ev.stopPropagation(); }, false);
        this.info = { point: point, box: box, anchor: anchor };
        this.placeInfoWindow();
        GEvent.trigger(this, "infowindowopen");
        if (anchor) GEvent.trigger(anchor, "infowindowopen");
    };
    M.openInfoWindowTabsHtml = function (point, tabs, opts, anchor) {
        var html = [];
        for (var i = 0; i < tabs.length; i++) html.push("<div><b>" + tabs[i].label + "</b><br/>" + tabs[i].content + "</div>");
        this.openInfoWindowHtml(point, html.join("<hr/>"), opts, anchor);
    };
    M.openInfoWindowTabs = M.openInfoWindowTabsHtml;
    M.showMapBlowup = function (point, opts, anchor) {
        this.openInfoWindowHtml(point, "zoom " + ((opts && opts.zoomLevel) || this.zoom + 2) + " at " + point.toUrlValue(), opts, anchor);
    };
    M.placeInfoWindow = function () {
        var p = this.fromLatLngToContainerPixel(this.info.point), b = this.info.box;
        b.style.left = Math.round(p.x - 20) + "px";
        b.style.top = Math.round(p.y - b.offsetHeight - 38) + "px";
    };
    M.closeInfoWindow = function () {
        if (!this.info) return;
        var anchor = this.info.anchor;
        this.floatPane.removeChild(this.info.box);
        this.info = null;
        GEvent.trigger(this, "infowindowclose");
        if (anchor) GEvent.trigger(anchor, "infowindowclose");
    };
    M.getInfoWindow = function () {
        var map = this;
        return {
            isHidden: function () { return !map.info; },
            getPoint: function () { return map.info ? map.info.point : null; },
            hide: function () { if (map.info) map.info.box.style.display = "none"; },
            show: function () { if (map.info) map.info.box.style.display = ""; },
            maximize: function () { }, restore: function () { }, selectTab: function () { }
        };
    };

    // --- Services ---
    // The client geocoder reads coordinates written as "lat,lng"; other addresses are unknown here.
    var G_GEO_SUCCESS = 200, G_GEO_BAD_REQUEST = 400, G_GEO_SERVER_ERROR = 500, G_GEO_MISSING_QUERY = 601,
        G_GEO_MISSING_ADDRESS = 601, G_GEO_UNKNOWN_ADDRESS = 602, G_GEO_UNAVAILABLE_ADDRESS = 603,
        G_GEO_UNKNOWN_DIRECTIONS = 604, G_GEO_BAD_KEY = 610, G_GEO_TOO_MANY_QUERIES = 620;
    function GClientGeocoder() { }
    GClientGeocoder.prototype.getLocations = function (address, callback) {
        var m = /^\s*(-?\d+(\.\d+)?)\s*,\s*(-?\d+(\.\d+)?)\s*$/.exec(address || "");
        var response = { name: address, Status: { code: m ? G_GEO_SUCCESS : G_GEO_UNKNOWN_ADDRESS, request: "geocoder" }, Placemark: [] };
        if (m) response.Placemark.push({ id: "p1", address: address, AddressDetails: { Accuracy: 9 }, Point: { coordinates: [parseFloat(m[3]), parseFloat(m[1]), 0] } });
        setTimeout(function () { callback(response); }, 0);
    };
    GClientGeocoder.prototype.getLatLng = function (address, callback) {
        this.getLocations(address, function (r) { var p = r.Placemark[0]; callback(p ? new GLatLng(p.Point.coordinates[1], p.Point.coordinates[0]) : null); });
    };

    // Street view: every place has one panorama, named after its rounded point, drawn as a labelled box.
    function panoData(point) {
        return { location: { latlng: point, pov: { yaw: 0, pitch: 0, zoom: 0 }, description: "Stand-in panorama", panoId: "pano_" + point.toUrlValue() },
            copyright: "stand-in", links: [], code: 200 };
    }
    function GStreetviewClient() { }
    GStreetviewClient.prototype.getNearestPanorama = function (point, callback) { setTimeout(function () { callback(panoData(point)); }, 0); };
    GStreetviewClient.prototype.getNearestPanoramaLatLng = function (point, callback) { setTimeout(function () { callback(point); }, 0); };
    GStreetviewClient.prototype.getPanoramaById = function (id, callback) {
        var v = String(id).replace(/^pano_/, "").split(",");
        setTimeout(function () { callback(v.length == 2 ? panoData(new GLatLng(parseFloat(v[0]), parseFloat(v[1]))) : { code: 600 }); }, 0);
    };
    function GStreetviewPanorama(container, opts) {
        this.container = container;
        container.style.background = "#556";
        container.style.color = "#fff";
        container.style.font = "12px sans-serif";
        container.style.overflow = "hidden";
        this.pov = { yaw: 0, pitch: 0, zoom: 0 };
        if (opts && opts.latlng) this.setLocationAndPOV(opts.latlng, opts.pov);
    }
    GStreetviewPanorama.prototype.draw = function () {
        this.container.innerHTML = "<div style='padding:6px'>Street view at " + this.latlng.toUrlValue() + "<br/>yaw " + this.pov.yaw +
            ", pitch " + this.pov.pitch + ", zoom " + this.pov.zoom + "</div>";
    };
    GStreetviewPanorama.prototype.setLocationAndPOV = function (latlng, pov) {
        this.latlng = latlng;
        if (pov) this.pov = pov;
        this.draw();
        GEvent.trigger(this, "initialized", panoData(latlng).location);
    };
    GStreetviewPanorama.prototype.setPOV = function (pov) {
        var old = this.pov;
        this.pov = pov;
        this.draw();
        if (old.yaw != pov.yaw) GEvent.trigger(this, "yawchanged", pov.yaw);
        if (old.pitch != pov.pitch) GEvent.trigger(this, "pitchchanged", pov.pitch);
        if (old.zoom != pov.zoom) GEvent.trigger(this, "zoomchanged", pov.zoom);
    };
    GStreetviewPanorama.prototype.getPOV = function () { return this.pov; };
    GStreetviewPanorama.prototype.panTo = function (pov) { this.setPOV(pov); };
    GStreetviewPanorama.prototype.checkResize = function () { };
    GStreetviewPanorama.prototype.hide = function () { this.container.style.visibility = "hidden"; };
    GStreetviewPanorama.prototype.show = function () { this.container.style.visibility = ""; };
    GStreetviewPanorama.prototype.remove = function () { this.container.innerHTML = ""; };

    // Fetches a URL's text and hands it and the HTTP status to the callback.
    function GDownloadUrl(url, callback, postBody) {
        var r = new XMLHttpRequest();
        r.open(postBody ? "POST" : "GET", url, true);
        r.onreadystatechange = function () { if (r.readyState == 4) callback(r.responseText, r.status); };
        r.send(postBody || null);
    }

    // The log window: a box at the page's bottom right.
    var GLog = {
        box: function () {
            var b = document.getElementById("glog");
            if (!b) {
                b = el("div", "position:fixed;right:4px;bottom:4px;width:300px;max-height:120px;overflow:auto;background:#ffd;border:1px solid #aa8;font:11px monospace;padding:3px;", document.body);
                b.id = "glog";
            }
            return b;
        },
        write: function (text, color) { var d = el("div", color ? "color:" + color : "", GLog.box()); d.appendChild(document.createTextNode(text)); },
        writeUrl: function (url) { var a = el("a", "display:block;", GLog.box()); a.href = url; a.appendChild(document.createTextNode(url)); },
        writeHtml: function (html) { el("div", "", GLog.box()).innerHTML = html; }
    };

    function GBrowserIsCompatible() { return true; }
    function GUnload() { }

    var G_NORMAL_MAP = builtIn("Map"), G_SATELLITE_MAP = builtIn("Satellite", "sat"), G_HYBRID_MAP = builtIn("Hybrid", "hyb"),
        G_PHYSICAL_MAP = builtIn("Terrain", "ter"), G_SATELLITE_3D_MAP = builtIn("Earth", "3d"), G_SKY_VISIBLE_MAP = builtIn("Sky", "sky"),
        G_MARS_VISIBLE_MAP = builtIn("Mars", "mars"), G_MARS_ELEVATION_MAP = builtIn("Mars elevation", "marse"),
        G_MARS_INFRARED_MAP = builtIn("Mars infrared", "marsi"), G_MOON_VISIBLE_MAP = builtIn("Moon", "moon"),
        G_MOON_ELEVATION_MAP = builtIn("Moon elevation", "moone");
    var G_DEFAULT_ICON = new GIcon();

    var names = {
        GLatLng: GLatLng, GLatLngBounds: GLatLngBounds, GPoint: GPoint, GSize: GSize, GMercatorProjection: GMercatorProjection,
        GCopyright: GCopyright, GCopyrightCollection: GCopyrightCollection, GTileLayer: GTileLayer, GMapType: GMapType,
        GOverlay: GOverlay, GIcon: GIcon, GMarker: GMarker, GPolyline: GPolyline, GPolygon: GPolygon, GGeoXml: GGeoXml,
        GTrafficOverlay: GTrafficOverlay, GStreetviewOverlay: GStreetviewOverlay, GTileLayerOverlay: GTileLayerOverlay,
        GInfoWindowTab: GInfoWindowTab, GControl: GControl, GControlPosition: GControlPosition, GSmallZoomControl: GSmallZoomControl,
        GLargeMapControl: GLargeMapControl, GSmallMapControl: GSmallMapControl, GMapTypeControl: GMapTypeControl,
        GOverviewMapControl: GOverviewMapControl, GScaleControl: GScaleControl, GKeyboardHandler: GKeyboardHandler, GMap2: GMap2,
        GClientGeocoder: GClientGeocoder, GStreetviewClient: GStreetviewClient, GStreetviewPanorama: GStreetviewPanorama,
        GDownloadUrl: GDownloadUrl, GLog: GLog, GBrowserIsCompatible: GBrowserIsCompatible, GUnload: GUnload,
        G_ANCHOR_TOP_LEFT: G_ANCHOR_TOP_LEFT, G_ANCHOR_TOP_RIGHT: G_ANCHOR_TOP_RIGHT, G_ANCHOR_BOTTOM_LEFT: G_ANCHOR_BOTTOM_LEFT,
        G_ANCHOR_BOTTOM_RIGHT: G_ANCHOR_BOTTOM_RIGHT, G_NORMAL_MAP: G_NORMAL_MAP, G_SATELLITE_MAP: G_SATELLITE_MAP,
        G_HYBRID_MAP: G_HYBRID_MAP, G_PHYSICAL_MAP: G_PHYSICAL_MAP, G_SATELLITE_3D_MAP: G_SATELLITE_3D_MAP,
        G_SKY_VISIBLE_MAP: G_SKY_VISIBLE_MAP, G_MARS_VISIBLE_MAP: G_MARS_VISIBLE_MAP, G_MARS_ELEVATION_MAP: G_MARS_ELEVATION_MAP,
        G_MARS_INFRARED_MAP: G_MARS_INFRARED_MAP, G_MOON_VISIBLE_MAP: G_MOON_VISIBLE_MAP, G_MOON_ELEVATION_MAP: G_MOON_ELEVATION_MAP,
        G_DEFAULT_ICON: G_DEFAULT_ICON, G_GEO_SUCCESS: G_GEO_SUCCESS, G_GEO_BAD_REQUEST: G_GEO_BAD_REQUEST,
        G_GEO_SERVER_ERROR: G_GEO_SERVER_ERROR, G_GEO_MISSING_QUERY: G_GEO_MISSING_QUERY, G_GEO_MISSING_ADDRESS: G_GEO_MISSING_ADDRESS,
        G_GEO_UNKNOWN_ADDRESS: G_GEO_UNKNOWN_ADDRESS, G_GEO_UNAVAILABLE_ADDRESS: G_GEO_UNAVAILABLE_ADDRESS,
        G_GEO_UNKNOWN_DIRECTIONS: G_GEO_UNKNOWN_DIRECTIONS, G_GEO_BAD_KEY: G_GEO_BAD_KEY, G_GEO_TOO_MANY_QUERIES: G_GEO_TOO_MANY_QUERIES
    };
    for (var n in names) window[n] = names[n];
})();
