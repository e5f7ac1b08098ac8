// The stand-ins' switches that only a test's own call may set are internal, visible to the tests.
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("ZombieKiller.Tests")]
