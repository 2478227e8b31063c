using System;
using System.IO;
using Xunit;

public class StartScreenTests
{
    [Fact]
    public void Scratch()
    {
        GameBoot.Ensure();
        File.WriteAllLines("/tmp/tstart-log.txt", GameBoot.Log);
    }
}
