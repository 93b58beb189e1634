// Stand-in for Agilent's Windows-only IVI-COM interop assembly Agilent.AgilentInfiniium.Interop, written from
// the callers in ScopeDemo.cs: the driver in Simulate=true mode, with a simulated instrument.
using System;
using System.Collections.Generic;
using Ivi.Driver.Interop;

namespace Agilent.AgilentInfiniium.Interop;

public enum AgilentInfiniiumTimeOutEnum { AgilentInfiniiumTimeOutVeryLong }

public interface IAgilentInfiniium
{
    AgilentInfiniiumSystem System { get; }
    Dictionary<string, AgilentInfiniiumMeasurement> Measurements { get; }
}

public interface AgilentInfiniium : IAgilentInfiniium, IIviDriver { }

public class AgilentInfiniiumClass : AgilentInfiniium
{
    public IviDriverIdentity Identity { get; } = new();
    public AgilentInfiniiumSystem System { get; } = new();
    public IviDriverUtility Utility { get; }
    public Dictionary<string, AgilentInfiniiumMeasurement> Measurements { get; } = new();
    public bool Initialized { get; private set; }

    public AgilentInfiniiumClass()
    {
        Utility = new IviDriverUtility { IO = System.IO };
        for (var channel = 1; channel <= 4; channel++)
            Measurements["UserChannel" + channel] = new AgilentInfiniiumMeasurement();
    }

    /// <summary>
    /// Every argument is ignored in this stub and only the Initialized flag is set, whereas the
    /// real driver's Initialize opens an I/O session to ResourceName and applies IdQuery, Reset and
    /// OptionString.
    /// </summary>
    public void Initialize(string ResourceName, bool IdQuery, bool Reset, string OptionString) => Initialized = true;

    public void Close() => Initialized = false;
}

public class AgilentInfiniiumSystem
{
    public string SerialNumber => "SIM0001";
    public AgilentInfiniiumIO IO { get; } = new();
}

// The simulated instrument's command line
public class AgilentInfiniiumIO
{
    internal readonly Queue<(int, string)> Errors = new();
    private string response;

    public void WriteString(string Data, bool FlushAndEND)
    {
        if (Data == "*OPT?")
            response = "001,002";
        else if (Data != "*RST")
            Errors.Enqueue((-113, "Undefined header"));
    }

    public string ReadString() => response;
}

public class AgilentInfiniiumMeasurement
{
    // Samples a 1 kHz sine every microsecond from time 0
    public void ReadWaveform(AgilentInfiniiumTimeOutEnum MaxTime, ref double[] WaveformArray, ref double XIncrement, ref double XOrigin)
    {
        XIncrement = 1e-6;
        XOrigin = 0;
        for (var i = 0; i < WaveformArray.Length; i++)
            WaveformArray[i] = Math.Sin(2 * Math.PI * 1e3 * (XOrigin + i * XIncrement));
    }
}
