/*
 * Wraps one Directional value behind a plain read-write property with no checks.
 */
namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.Directionals
{
	public class PostDirectional
	{
		private Directional _Directional;
		public Directional Directional
		{
			get { return _Directional; }
			set { _Directional = value; }
		}
	}
}
