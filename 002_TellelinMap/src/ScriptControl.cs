/*
 * Internal control whose pre-render override is empty and does not call the base implementation.
 */
#region Using Directives

using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Tellelin.Map;


#endregion Using Directives


internal class ScriptControl : Control
{
	protected override void OnPreRender(EventArgs e)
	{
	}
}
