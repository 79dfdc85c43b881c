using System;
using System.IO;
using System.Net;
using Garlevik;
using Xunit;

public class GarlevikTests
{
    [Fact]
    public void ErrorName()
    {
        Assert.Equal("CFG_ERR_SCRAMBLE", new CfgException().ErrorName);
        Assert.Equal("CFG_ERR_UNKNOWN", new CfgException(77).ErrorName);
    }
}
