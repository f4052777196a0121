// The namespaces below are imported by files of this part but hold nothing these files use: the
// Obtatia upload service's Post/Repository namespaces (ExcelMemberRegisterRepository) and
// Galvelin.Connect.Extensions (the claim and remittance generators). They are declared empty here
// so those usings resolve.
namespace Galvelin.Connect.Obtatia.Service.Post { }
namespace Galvelin.Connect.Obtatia.Service.Repository { }
namespace Galvelin.Connect.Extensions { }
