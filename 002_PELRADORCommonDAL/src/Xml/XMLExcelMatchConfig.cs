/*
 * Declares an empty public class that holds no data and has no methods.
 */
using System.Xml;

namespace PELRADOR.Common.DAL.Xml
{
  public  class XMLExcelMatchConfig
    {
    }
}
