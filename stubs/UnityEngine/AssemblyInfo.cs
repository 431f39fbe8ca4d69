// Stand-in engine assembly: the host program and the tests read the records the stand-in keeps.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Example")]
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Tests")]
