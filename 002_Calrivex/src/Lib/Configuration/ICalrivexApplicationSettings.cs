/*
 * Application settings contract: initialise, save, and expose a repository.
 */
using Calrivex.Merlin;

namespace Calrivex.Lib.Configuration
{
  public interface ICalrivexApplicationSettings
  {
    void Save();
    void Init();
    NeoRepo Repository { get; }
  }
}
