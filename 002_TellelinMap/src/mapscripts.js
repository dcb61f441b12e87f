// Tellelin.Map client script (embedded as Tellelin.Map.mapscripts.js): the functions that the start-up
// script of GoogleMap, GoogleStreetviewPanorama, GoogleStreetviewClient and Sidebar and the callback
// answers call in the page.
var tellelin = window.tellelin || {};
tellelin.map = tellelin.map || {};
tellelin.streetview = tellelin.streetview || {};

// Returns the page element with the given id.
function docGet(id) {
    return document.getElementById(id);
}

// Returns the overlay, control or icon with the given client-side ID from a map's array, or null.
tellelin.map.getItem = function (id, items) {
    for (var i = 0; i < items.length; i++) {
        if (items[i] && items[i].ID == id) return items[i];
    }
    return null;
};

// Takes the item with the given client-side ID out of a map's array.
tellelin.map.removeItem = function (id, items) {
    for (var i = items.length - 1; i >= 0; i--) {
        if (items[i] && items[i].ID == id) items.splice(i, 1);
    }
};

// Takes every overlay off the map and empties its overlay array.
tellelin.map.clearAllOverlays = function (map, items) {
    map.clearOverlays();
    items.length = 0;
};

// Loads the map API's loader script (AjaxScriptLoading); the loader then calls the map's loadMaps.
tellelin.map.initLoader = function (url) {
    var script = document.createElement("script");
    script.type = "text/javascript";
    script.src = url;
    document.getElementsByTagName("head")[0].appendChild(script);
};

// Shows or hides the map's loading image while a callback is under way.
tellelin.map.showLoading = function (show) {
    if (typeof boolShowLoading != "undefined" && !boolShowLoading) return;
    var image = docGet("ctrlLoad");
    if (image) image.style.display = show ? "" : "none";
};

// Runs a callback's answer: the script the server's handlers wrote.
tellelin.map.getServerData = function (result, context) {
    tellelin.map.showLoading(false);
    if (result) (0, eval)(result);
};

// A callback the server could not answer: says so in the map API's log.
tellelin.map.onError = function (message, context) {
    tellelin.map.showLoading(false);
    var text = "Map callback failed: " + message;
    if (typeof GLog != "undefined") GLog.write(text); else window.status = text;
};

// The user's location as the map API's loader found it from the client's IP address.
tellelin.map.ip = {
    location: null,
    saveIP: function () {
        if (typeof google != "undefined" && google.loader && google.loader.ClientLocation)
            tellelin.map.ip.location = google.loader.ClientLocation;
    },
    getUserLocation: function () {
        var l = tellelin.map.ip.location;
        return l ? new GLatLng(l.latitude, l.longitude) : new GLatLng(0, 0);
    }
};

// Puts a marker on the map for each placemark the client geocoder found and centres on the first.
tellelin.map.plotPlacemarks = function (placemarks, map) {
    for (var i = 0; i < placemarks.length; i++) {
        var c = placemarks[i].Point.coordinates;
        var point = new GLatLng(c[1], c[0]);
        var marker = new GMarker(point, { title: placemarks[i].address });
        marker.ID = "placemark" + i;
        marker.address = placemarks[i].address;
        GEvent.addListener(marker, "click", function () { this.openInfoWindowHtml(this.address); });
        map.addOverlay(marker);
        if (i == 0) map.setCenter(point);
    }
};

// getTileUrl of a WMS tile layer (this): a GetMap request for the tile's box in longitude and latitude.
tellelin.map.WmsUrl = function (tile, zoom) {
    var n = Math.pow(2, zoom);
    function lng(x) { return x / n * 360 - 180; }
    function lat(y) { var m = Math.PI - 2 * Math.PI * y / n; return 180 / Math.PI * Math.atan(0.5 * (Math.exp(m) - Math.exp(-m))); }
    var url = this.baseUrls[(tile.x + tile.y) % this.baseUrls.length];
    return url + "REQUEST=GetMap&SERVICE=WMS&VERSION=" + this.version + "&LAYERS=" + this.layers + "&STYLES=" + this.styles +
        "&FORMAT=" + this.format + "&TRANSPARENT=" + (this.isPng() ? "TRUE" : "FALSE") + "&SRS=EPSG:4326&BBOX=" +
        lng(tile.x) + "," + lat(tile.y + 1) + "," + lng(tile.x + 1) + "," + lat(tile.y) + "&WIDTH=256&HEIGHT=256";
};

// Pages a sidebar's table (step -1 back, 1 forward) by maxRows item rows, between the header row (when
// shown) and the pager row, the last; stays put at either end.
tellelin.map.pageSidebar = function (tableId, maxRows, showHeader, step) {
    var rows = docGet(tableId).rows;
    var first = showHeader ? 1 : 0, last = rows.length - 1, shown = first;
    while (shown < last && rows[shown].style.display == "none") shown++;
    var start = shown + step * maxRows;
    if (start < first || start >= last) return;
    for (var i = first; i < last; i++)
        rows[i].style.display = i >= start && i < start + maxRows ? "" : "none";
};

// The Back and Forward links of a sidebar with more than maxRows rows.
function pageBack(tableId, maxRows, showHeader) {
    tellelin.map.pageSidebar(tableId, maxRows, showHeader, -1);
}

function pageForward(tableId, maxRows, showHeader) {
    tellelin.map.pageSidebar(tableId, maxRows, showHeader, 1);
}

// Runs a street view callback's answer.
tellelin.streetview.getServerData = function (result, context) {
    if (result) (0, eval)(result);
};

// A street view callback the server could not answer.
tellelin.streetview.onError = function (message, context) {
    tellelin.map.onError(message, context);
};
