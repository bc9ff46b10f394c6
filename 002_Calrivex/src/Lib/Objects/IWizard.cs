/*
 * Object that can show a wizard through one parameterless call.
 */
namespace Calrivex.Lib.Objects
{
    public interface IWizard
    {
        void ShowWizard();
    }
}
