// Stand-in for the PreReqInstaller, the vendor's program that installs the .NET desktop runtime;
// it can't be had here. It reads the line that the installer writes to it (the encrypted proxy
// settings), prints its progress in the "percentage|status" lines that the installer reads, ending
// with "100|completed", and exits with 0, or with the code that PREREQ_EXIT_CODE gives.
using System;

namespace Torritix.DordeTor.Stubs
{
    public static class Program
    {
        public static int Main()
        {
            Console.ReadLine();
            foreach (int percentage in new[] { 25, 50, 75 })
            {
                Console.WriteLine($"{percentage}|downloading");
            }

            Console.WriteLine("100|completed");
            return int.TryParse(Environment.GetEnvironmentVariable("PREREQ_EXIT_CODE"), out int exitCode) ? exitCode : 0;
        }
    }
}
