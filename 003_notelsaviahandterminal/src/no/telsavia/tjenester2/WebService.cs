using DTOLibrary.Utils;
using no.telsavia.handterminal.no.telsavia.tjenester2;
using System.CodeDom.Compiler;
using System.Web.Services;
using System.Xml.Serialization;

namespace no.telsavia.handterminal.no.telsavia.tjenester2
{
}
