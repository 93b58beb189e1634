/*
 * Console demo that drives the Infiniium IVI-COM driver in simulation mode: it prints driver
 * identity, initializes, resets, reads one channel's waveform, sends a raw query, then empties the
 * error queue. Driver identity is read before Initialize and instrument model, firmware and serial
 * number after it. Any exception is printed, and the driver is closed only if it reached the
 * initialized state.
 */
using System;

class ScopeDemo
{
    [STAThread]
    static void Main(string[] args)
    {
        Agilent.AgilentInfiniium.Interop.AgilentInfiniium Driver = new Agilent.AgilentInfiniium.Interop.AgilentInfiniiumClass();
        try
        {
            System.Console.Write("Identifier:  " + Driver.Identity.Identifier);
            System.Console.WriteLine("  Revision: " + Driver.Identity.Revision);
            System.Console.WriteLine("Description: " + Driver.Identity.Description);

            // Empty resource name with Simulate=true, so no real instrument is opened; the two
            // false arguments skip the ID query and reset.
            Driver.Initialize("", false, false, "QueryInstrStatus=true, Simulate=true");

            System.Console.Write("InstrumentModel: " + Driver.Identity.InstrumentModel);
            System.Console.Write("  FirmwareRevision: " + Driver.Identity.InstrumentFirmwareRevision);
            System.Console.WriteLine("  Serial#: " + Driver.System.SerialNumber);

            Driver.Utility.Reset();         // Send Instrument Reset

            AgilentScopeReadWfm(Driver, "UserChannel1");      // Read Waveform data from simulation

            var io = Driver.System.IO;
            // Raw query through the driver's IO session; its reply is read back two lines later.
            io.WriteString("*OPT?", true);
            System.Console.WriteLine();
            System.Console.WriteLine("*OPT? = " + io.ReadString());

            ReadInstrumentErrors(Driver);
        }
        catch (Exception exception)
        {
            System.Console.WriteLine("\nException Error:\n  " + exception.Message);
        }


        // Checked outside the try so a failure before or during Initialize does not lead to
        // closing an uninitialized driver.
        if (Driver.Initialized)
        {
            System.Console.WriteLine("\nClosing initialized driver...");
            Driver.Close();
        }
        System.Console.Write("\nDone - Press Enter to Exit ");
        System.Console.ReadLine();
    }

    // This function queries the instrument error queue and displays any errors that might be present
    private static void ReadInstrumentErrors(Ivi.Driver.Interop.IIviDriver IviDrvr)
    {
        // Nonzero seed forces at least one ErrorQuery; the loop stops after a reply of 0, which is
        // printed too.
        int errorNumber = 999;
        string errorMessage = null;
        System.Console.WriteLine();
        while (errorNumber != 0)
        {
            IviDrvr.Utility.ErrorQuery(ref errorNumber, ref errorMessage);
            System.Console.WriteLine("ErrorQuery: {0}, {1}", errorNumber, errorMessage);
        }
    }

    //**************************************************************************************
    // This function reads waveform values from a channel
    //**************************************************************************************
    private static void AgilentScopeReadWfm(Agilent.AgilentInfiniium.Interop.IAgilentInfiniium pScope, string measSource)
    {
        double[] pWfmArray = new double[1000];
        double WfmXInc = 0d, WfmXOrg = 0d;
        var m = pScope.Measurements[measSource];

        System.Console.WriteLine();
        System.Console.WriteLine("Reading Waveform...");

        m.ReadWaveform(Agilent.AgilentInfiniium.Interop.AgilentInfiniiumTimeOutEnum.AgilentInfiniiumTimeOutVeryLong,
                       ref pWfmArray, ref WfmXInc, ref WfmXOrg);

        // The array is passed by ref, so this reports the length of the array the driver returned,
        // not necessarily 1000.
        System.Console.WriteLine("Data points read: {0}", pWfmArray.Length);

        System.Console.Write("First 4 points:  ");
        // Prints at most the first four values; a shorter array prints fewer.
        for (var i = 0; i < pWfmArray.Length; i++)
            if (i < 4)
                System.Console.Write("{0}  ", pWfmArray[i]);
        System.Console.WriteLine();
    }
}
