using System;
using System.Collections.Generic;
using Calrivex.Lib.Extensions;

namespace ErrorReportingService
{
  public partial class ErrorReporter
  {
    /// <summary>
    /// Command handler the service starts the engine with. The service runs no commands, so it
    /// handles none; RENDARA recognises the service by it.
    /// </summary>
    public class Handler : List<ICommandHandler>, ICommandHandler
    {
      public Boolean HandleCommand(IExecutableCommand cmd)
      {
        return false;
      }
    }
  }
}
