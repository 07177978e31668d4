// Stand-in for outside namespaces the sources name only in using lines.
namespace Rackspace.Collections { }
namespace Rackspace.Collections.Immutable { }
namespace Rackspace.Collections.Immutable.Extensions { }
namespace TypeSafe.Guid { }
namespace TypeSafeSerializer { }
