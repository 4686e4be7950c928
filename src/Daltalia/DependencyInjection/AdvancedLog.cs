/*
 * Abstract tree-shaped log. Callers open nested nodes with BeginNode, write leaf nodes with Node
 * or ExceptionNode, close each open node with EndNode, and finish with Close.
 */
using System;

namespace Daltalia.DependencyInjection
{
  public abstract class AdvancedLog
  {
    /// <summary>
    /// The true and false operators let callers write if (log) as a null test before logging. The
    /// == inside them is a plain reference comparison, because the class does not overload it.
    /// </summary>
    public static bool operator true(AdvancedLog log)
    {
      return !(log == null);
    }

    public static bool operator false(AdvancedLog log)
    {
      return log == null;
    }

    public abstract void BeginNode(string name, params object[] values);

    public abstract void Node(string name, params object[] values);

    public abstract void EndNode();

    public abstract void ExceptionNode(Exception exception);

    public abstract void Close();
  }
}
