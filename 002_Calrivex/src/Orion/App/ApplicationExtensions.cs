/*
 * Typed list of IExtension instances, adding no members to Lista.
 */
using Calrivex.Lib.Extensions;
using Calrivex.Lib.Objects;

namespace Calrivex.Orion.App{
    public class ApplicationExtensions : Lista<IExtension>{
    }
}
