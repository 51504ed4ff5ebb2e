using System.Runtime.CompilerServices;

// The tests drive the program's forms through their internal entry points (Run...).
[assembly: InternalsVisibleTo("POS.Tests")]
