using System;
using SeoSuitDLL;

namespace Example
{
    /// <summary>
    /// Plays the calling program: the vendor details and machine code, then each site's scores.
    /// </summary>
    class Program
    {
        // The access code that the calling program passes to the library.
        const string Code = "421301";

        static void Main(string[] args)
        {
            Console.WriteLine("{0} {1} {2} {3}", Elnonix.Name, Elnonix.Net, Elnonix.Cn, Elnonix.DllVer);
            Console.WriteLine(Elnonix.Copyright);
            Console.WriteLine("Machine code: " + Elnonix.MacCode());
            foreach (string site in args)
            {
                Console.WriteLine("{0}: rank {1}, best rank {2}, Sogou rating {3}", site,
                    GooglePR.Value(Code, site), GooglePR.Value(Code, site, true), SougouPR.Value(Code, site));
            }
        }
    }
}
