/*
 * A hierarchy of exceptions rooted at DIException. Callers can catch all of them at once, or only
 * one kind: injecting, resolving, registering or a type not registered. Each constructor only
 * passes its message to the base class.
 */
using System;

namespace Daltalia.DependencyInjection
{
  public class DIException : Exception
  {
    public DIException(string message) : base(message)
    {
    }
  }

  public class InjectException : DIException
  {
    public InjectException(string message) : base(message)
    {
    }
  }

  public class ResolveException : DIException
  {
    public ResolveException(string message) : base(message)
    {
    }
  }

  public class RegisterTypeException : DIException
  {
    public RegisterTypeException(string message) : base(message)
    {
    }
  }

  public class TypeNotRegistredException : DIException
  {
    public TypeNotRegistredException(string message) : base(message)
    {
    }
  }
}
