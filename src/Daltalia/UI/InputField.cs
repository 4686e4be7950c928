/*
 * Empty marker interfaces: integer within number within input field.
 */
namespace Daltalia.UI
{
    public interface InputField
    {
    }

    public interface NumberInputField : InputField
    {
    }

    public interface IntegerInputField : NumberInputField
    {
    }
}
