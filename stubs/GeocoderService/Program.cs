// Stand-in for the geocoder web service (it can't be had): starts it on 127.0.0.1.
using System;
using System.Threading;

namespace GeocoderService
{
    /// <summary>
    /// GeocoderService.exe [port [apiKey [reference.csv]]]: serves until killed. Defaults: port
    /// 8121, key "demo", reference.csv beside the program.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? Int32.Parse(args[0]) : 8121;
            string apiKey = args.Length > 1 ? args[1] : "demo";
            string path = args.Length > 2 ? args[2] : GeocoderServiceHost.DefaultReferencePath;
            using (GeocoderServiceHost host = new GeocoderServiceHost(port, apiKey, path))
            {
                Console.WriteLine("Geocoder service stand-in on " + host.Url + " (SOAP: " + host.Url + "GeocoderService_V04_01.asmx, HTTP: " + host.Url + "GeocoderService_V04_01.aspx)");
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
