<%@ Page Language="C#" Inherits="MapSite.DefaultPage" %>
<%@ Register Assembly="Tellelin.Map" Namespace="Tellelin.Map" TagPrefix="map" %>
<%@ Register Assembly="Tellelin.Map" Namespace="Tellelin.Map.Static" TagPrefix="static" %>
<%@ Register Assembly="Tellelin.Map" Namespace="Tellelin.WebControls" TagPrefix="web" %>
<!DOCTYPE html>
<html>
<head><title>Tellelin.Map example</title></head>
<body style="font-family: sans-serif; font-size: 13px;">
<form id="form1" runat="server">
<table>
<tr>
<td style="vertical-align: top;"><map:GoogleMap ID="map" runat="server" Width="640px" Height="400px" /></td>
<td style="vertical-align: top;"><b>Overlays</b><web:Sidebar ID="side" runat="server" Map="map" /></td>
</tr>
<tr>
<td colspan="2">
<static:GoogleStaticMap ID="staticmap" runat="server" Width="300" Height="150" PreserveState="true" />
<map:GoogleStreetviewPanorama ID="pano" runat="server" Width="300px" Height="150px" />
</td>
</tr>
</table>
<p>
<asp:Button ID="post" runat="server" Text="Post back" />
<input type="button" id="unknown" value="Click an unknown overlay" onclick="mapCallServer('02|nosuch', this);" />
<input type="button" id="broken" value="Send a broken click" onclick="mapCallServer('01|north|west', this);" />
</p>
<div id="status" style="border: 1px solid #999; padding: 4px;"><asp:Literal ID="status" runat="server" /></div>
</form>
</body>
</html>
