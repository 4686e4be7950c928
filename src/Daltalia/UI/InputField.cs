namespace Daltalia.UI
{
    public interface InputField
    {
        bool AllowInput { get; set; }
    }

    public interface NumberInputField : InputField
    {
        bool IsValidInput { get; }
        void RaiseValue();
        void ReduceValue();
    }

    public interface IntegerInputField : NumberInputField
    {
        int Value { get; set; }
        event System.Action<int> ValueChanged;
    }
}
