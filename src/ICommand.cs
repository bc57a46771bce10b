/*
 * Contract for each action: take the quoted argument string and return an exit code.
 */
namespace LorraRex
{
    interface ICommand
    {
        int Execute(string parameter);
    }
}
