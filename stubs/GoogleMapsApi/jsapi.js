// Stands in for Google's AJAX API loader (http://www.google.com/jsapi?key=...&callback=...), which can't be had
// here: google.load("maps", ...) loads the Maps API v2 stand-in (api.js, served beside this file) and then calls
// the callback given; the loader's own callback parameter is called once this script has run. The client's
// location from its IP address (google.loader.ClientLocation) is unknown here and stays null.
(function () {
    var src = document.currentScript ? document.currentScript.src : "";
    var base = src.replace(/\/jsapi.*$/, "");
    var google = window.google = window.google || {};
    google.loader = google.loader || { ClientLocation: null };
    google.load = function (module, version, opts) {
        // The page may have included the API itself already.
        if (window.GMap2) { if (opts && opts.callback) opts.callback(); return; }
        var script = document.createElement("script");
        script.type = "text/javascript";
        script.src = base + "/maps?file=api&v=" + version;
        script.onload = function () { if (opts && opts.callback) opts.callback(); };
        document.getElementsByTagName("head")[0].appendChild(script);
    };
    var m = /[?&]callback=([A-Za-z0-9_$.]+)/.exec(src);
    if (m && typeof window[m[1]] == "function") window[m[1]]();
})();
