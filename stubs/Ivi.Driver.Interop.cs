// Stand-in for the IVI shared components' Windows-only COM interop assembly Ivi.Driver.Interop,
// written from the callers in ScopeDemo.cs.
namespace Ivi.Driver.Interop;

public interface IIviDriver
{
    IviDriverIdentity Identity { get; }
    IviDriverUtility Utility { get; }
    bool Initialized { get; }
    void Initialize(string ResourceName, bool IdQuery, bool Reset, string OptionString);
    void Close();
}

public class IviDriverIdentity
{
    public string Identifier => "AgilentInfiniium";
    public string Revision => "1.0";
    public string Description => "Agilent Infiniium IVI-COM driver stand-in";
    public string InstrumentModel => "Simulated Infiniium";
    public string InstrumentFirmwareRevision => "1.0";
}

public class IviDriverUtility
{
    internal Agilent.AgilentInfiniium.Interop.AgilentInfiniiumIO IO;

    public void Reset() => IO.WriteString("*RST", true);

    /// <summary>
    /// This stub pops the queue the stub's WriteString fills, or gives 0 and "No error"; the real
    /// ErrorQuery asks the instrument for its next error.
    /// </summary>
    public void ErrorQuery(ref int ErrorCode, ref string ErrorMessage)
    {
        (ErrorCode, ErrorMessage) = IO.Errors.Count > 0 ? IO.Errors.Dequeue() : (0, "No error");
    }
}
