/*
 * Writes the AdvancedLog tree as an indented XML document under a single "root" element. Each node
 * becomes an element, and its name/value pairs become attributes. A depth counter limits the
 * "time" stamp to the outer levels. Every EndNode flushes, so the output stays current while the
 * program runs. Writer errors are sent to the Unity console instead of being thrown, so a broken
 * writer never stops the caller.
 */
using System;
using System.IO;
using System.Xml;
using UnityEngine;

namespace Daltalia.DependencyInjection
{
  public class AdvancedLogXML : AdvancedLog
  {
    /// <summary>
    /// Number of nesting levels, counted from the top, whose nodes get a "time" attribute. With 1,
    /// only top-level nodes are stamped.
    /// </summary>
    private readonly int timeStampDeep;

    private XmlWriter xmlWriter;
    /// <summary>
    /// Current nesting depth. BeginNode raises it and EndNode lowers it.
    /// </summary>
    private int timeStampCounter;

    /// <summary>
    /// Opens the document and the "root" element, which Close later ends. If this fails, the error
    /// is logged and xmlWriter may stay null. Later calls then throw inside their own try blocks
    /// and are logged too.
    /// </summary>
    public AdvancedLogXML(TextWriter textWriter, int timeStampDeep)
    {
      try
      {
        this.timeStampDeep = timeStampDeep;
        var settings = new XmlWriterSettings
        {
            Indent = true,
            IndentChars = "\t",
        };
        this.xmlWriter = XmlWriter.Create(textWriter, settings);
        this.xmlWriter.WriteStartDocument();
        this.xmlWriter.WriteStartElement("root");
      }
      catch (Exception exception)
      {
        Debug.LogException(exception);
      }
    }

    /// <summary>
    /// If Close was never called, the finalizer still closes the writer, but without ending the
    /// root element first.
    /// </summary>
    ~AdvancedLogXML()
    {
      if (this.xmlWriter != null)
      {
        try
        {
          this.xmlWriter.Close();
        }
        catch (Exception)
        {
        }
      }
    }

    /// <summary>
    /// values is read as name/value pairs. The timestamp is added after the attributes and before
    /// any child element, which is the only point where XmlWriter still accepts attributes on this
    /// element.
    /// </summary>
    public override void BeginNode(string name, params object[] values)
    {
      try
      {
        // открываем ноду
        this.xmlWriter.WriteStartElement(name);

        // пишем аттрибуты
        for (var i = 0; i < values.Length - 1; i += 2)
        {
          // Example: values ("x", 1, "y", null, "z") writes only x="1". The y pair is skipped
          // because its value is null. The lone "z" is ignored because the loop stops at i <
          // Length - 1, which is 4.
          if (values[i + 1] != null)
            this.xmlWriter.WriteAttributeString(values[i].ToString(), values[i + 1].ToString());
        }


        // пишем на верхнем уровне время
        if (++this.timeStampCounter <= this.timeStampDeep)
          this.xmlWriter.WriteAttributeString("time", DateTime.Now.ToString("HH:mm:ss.ff"));
      }
      catch (Exception exception)
      {
        Debug.LogException(exception);
      }
    }

    public override void Node(string name, params object[] values)
    {
      this.BeginNode(name, values);
      this.EndNode();
    }

    public override void EndNode()
    {
      try
      {
        // Decrementing here balances the increment in BeginNode, so the next sibling is stamped by
        // the same depth rule.
        this.timeStampCounter--;

        this.xmlWriter.WriteEndElement();
        // Flushing on every close keeps the output readable if the program stops before Close
        // runs.
        this.xmlWriter.Flush();
      }
      catch (Exception exception)
      {
        Debug.LogException(exception);
      }
    }

    public override void ExceptionNode(Exception exception)
    {
      // A null StackTrace drops the "trace" attribute, under the null rule in BeginNode.
      this.Node("Exception",
                "type", exception.GetType(),
                "message", exception.Message,
                "trace", exception.StackTrace
        );
    }

    /// <summary>
    /// Ends "root" and the document, then nulls the writer, so a second Close and the finalizer do
    /// nothing.
    /// </summary>
    public override void Close()
    {
      if (this.xmlWriter != null)
      {
        try
        {
          this.xmlWriter.WriteEndElement();
          this.xmlWriter.WriteEndDocument();
          this.xmlWriter.Close();
          this.xmlWriter = null;
        }
        catch (Exception exception)
        {
          Debug.LogException(exception);
        }
      }
    }
  }
}
