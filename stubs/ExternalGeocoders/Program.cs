// Stand-in for the outside geocoding services: starts them on 127.0.0.1 and serves until killed.
using System;
using System.IO;
using System.Threading;

namespace ExternalGeocoders
{
    public static class Program
    {
        /// <summary>
        /// ExternalGeocoders.exe [port [segments.csv]]: the port (8119 by default) and the street
        /// segments to answer from (the built-in table by default).
        /// </summary>
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? Int32.Parse(args[0]) : 8119;
            ReferenceSegments reference;
            if (args.Length > 1)
            {
                using (StreamReader reader = new StreamReader(args[1]))
                {
                    reference = new ReferenceSegments(reader);
                }
            }
            else
            {
                reference = GeocodingServices.BuiltInReference();
            }
            GeocodingServices services = new GeocodingServices(reference, port);
            services.Start();
            Console.WriteLine("External geocoding services stand-in on " + services.BaseUrl + " (" + reference.Segments.Count + " segments)");
            new ManualResetEvent(false).WaitOne();
        }
    }
}
