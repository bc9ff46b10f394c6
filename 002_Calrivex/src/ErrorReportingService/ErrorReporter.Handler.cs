using System;
using System.Collections.Generic;
using Calrivex.Lib.Extensions;

namespace ErrorReportingService
{
  /// <summary>
  /// The error reporting service (ErrorReportingService.ErrorReporter.svc), which is not part of
  /// this tree; only the command handler it starts the engine with is.
  /// </summary>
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
