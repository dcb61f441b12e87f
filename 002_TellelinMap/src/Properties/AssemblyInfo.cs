using System.Web.UI;

// The client script and loading image that the controls ask for by these names.
[assembly: WebResource("Tellelin.Map.mapscripts.js", "text/javascript")]
[assembly: WebResource("Tellelin.Map.loading.gif", "image/gif")]
