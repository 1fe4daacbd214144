// Namespaces that files name in a using line but take nothing from: everything those files use is in the global namespace.
namespace JsonFx.Json { }
namespace co.uk.MonkeyUIToolkit.JsonToMono { }
namespace co.uk.MonkeyUIToolkit.JsonToMonoSubRoutines { }
namespace SimpleJSON { }
namespace LitJson { }
namespace A2Module { }
namespace VersionedRef { }
namespace Utility { }
