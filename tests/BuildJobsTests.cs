using UnityEngine;
using Xunit;

public class BuildJobsTests : EngineTest
{
    [Fact]
    public void CopyPositionCopiesAtAwake()
    {
        var from = new GameObject("from");
        from.transform.position = new Vector3(1, 2, 3);
        var copy = Add<CopyPosition>("copy");
        copy.target = copy.gameObject;
        copy.copyTarget = from;
        copy.copyTransform = true;
        copy.atStart = true;
        Engine.Frame();
        Assert.Equal(new Vector3(1, 2, 3), copy.transform.position);
    }
}
