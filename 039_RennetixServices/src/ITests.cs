/*
 * Declares test contracts whose SourceValue width and sign differ by type: short, int, ushort and
 * uint. Unlike the others, ITestALMU32 inherits no interface. Each input test exposes one
 * read-only float.
 */
namespace Rennetix.Services
{
    public interface ITestALMS16 : ITest, IValue
    {
        short SourceValue { get; }
    }

    public interface ITestALMS32 : ITest, IValue
    {
        int SourceValue { get; }
    }

    public interface ITestALMU16 : ITest, IValue
    {
        ushort SourceValue { get; }
    }

    public interface ITestALMU32
    {
        uint SourceValue { get; }
    }

    public interface ITestInputConst : ITest, IInput
    {
        float Const { get; }
    }

    public interface ITestInputMeasureRef : ITest, IInput
    {
        float Ref { get; }
    }

    public interface ITestInputNumber : ITest, IInput
    {
        float Imp { get; }
    }
}
