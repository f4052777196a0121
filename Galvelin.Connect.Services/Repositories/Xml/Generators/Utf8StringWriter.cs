/*
 * Reports UTF-8 as its encoding, so XML saved through it declares utf-8.
 */
using System.IO;
using System.Text;

namespace Galvelin.Connect.Services.Repositories.Xml.Generators
{
  public class Utf8StringWriter : StringWriter
  {
    public override Encoding Encoding
    {
      get { return Encoding.UTF8; }
    }
  }
}
