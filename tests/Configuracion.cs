using Xunit;

// El anfitrión de Unity es uno solo para todo el proceso: las pruebas corren una a la vez.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
