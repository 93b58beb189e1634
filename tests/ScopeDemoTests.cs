/*
 * Drives the ScopeDemo program's non-public static methods by reflection against the simulated
 * scope, capturing console output. The tests check the printed driver identity, waveform read,
 * option query, error reporting and shutdown messages.
 */
using System;
using System.IO;
using System.Reflection;
using Agilent.AgilentInfiniium.Interop;
using Xunit;

public class ScopeDemoTests
{
    static string Run(string method, object argument)
    {
        var output = new StringWriter();
        Console.SetOut(output);
        // One newline on standard input lets a single read of one line return at once instead of
        // blocking the test.
        Console.SetIn(new StringReader("\n"));
        // The type is resolved by name in the AgilentIviDriver assembly, and the argument is
        // passed as the method's only parameter.
        Type.GetType("ScopeDemo, AgilentIviDriver").GetMethod(method, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new[] { argument });
        return output.ToString();
    }

    [Fact]
    public void MainRunsEveryStepAgainstTheSimulatedScope()
    {
        var output = Run("Main", new string[0]);
        Assert.Contains("Identifier:  AgilentInfiniium", output);
        Assert.Matches(@"InstrumentModel: .+  FirmwareRevision: .+  Serial#: \S+", output);
        Assert.Contains("Data points read: 1000", output);
        Assert.Matches(@"First 4 points:  (\S+  ){4}\n", output);
        Assert.Contains("*OPT? = 001,002", output);
        Assert.Contains("ErrorQuery: 0, No error", output);
        Assert.Contains("Closing initialized driver...", output);
        Assert.DoesNotContain("Exception Error", output);
    }

    [Fact]
    public void ReadInstrumentErrorsPrintsQueuedErrorThenStops()
    {
        var driver = new AgilentInfiniiumClass();
        driver.Initialize("", false, false, "Simulate=true");
        driver.System.IO.WriteString("*XYZ", true);
        // The stub queues -113 for the unknown *XYZ command, so the first query prints it. The
        // second query finds the queue empty and prints 0, which ends the output.
        Assert.EndsWith("ErrorQuery: -113, Undefined header\nErrorQuery: 0, No error\n", Run("ReadInstrumentErrors", driver));
    }
}
