/*
 * Event delegate and argument struct carrying a command string to transform.
 */
using System;

namespace Calrivex.Lib.Core
{
  public struct CommandTransformArguments
  {
    public String command;
  }

  public delegate void CommandTransformHandler(object source, CommandTransformArguments args);
}
