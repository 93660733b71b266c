/*
 * Holds a ServiceHost field and a helper that writes each base address of a given ServiceHost to
 * the console.
 */
using System;
using System.ServiceModel;

namespace QuateNor
{
	class Program
	{
        ServiceHost _pbxBrowserSvc;

        static void displayBaseAddresses(ServiceHost service)
        {
            foreach (Uri uri in service.BaseAddresses)
            {
                Console.WriteLine(uri.AbsoluteUri);
            }
        }
    }// class
}// ns
