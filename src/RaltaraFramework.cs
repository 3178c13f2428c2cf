// the framework's namespace, which several scripts import
namespace RaltaraFramework {}
