// Namespaces that files name in a using directive but from which nothing is called here: the
// declarations only make those usings valid.
namespace CyleBex.Extensions { }
namespace CyleBex.UI.Layout { }
