/*
 * Checks that the viewer's filter switches cascade. Turning a parent off turns its children off,
 * and turning it back on turns them on again. A parent stays on until its last remaining child is
 * turned off.
 */
using EcosystemMapGenerator.Presentation.Web.BlazorClient.Components.CytoscapeViewer;

namespace EcosystemMapGenerator.Tests.Client;

public class FiltersTests
{
    [Fact]
    public void ParentsSwitchTheirChildrenAndTurnOffWithTheLastChild()
    {
        var filters = new Filters { ShowRoles = false };
        Assert.False(filters.ShowInteractions);
        Assert.False(filters.ShowDataInteractions);
        filters.ShowRoles = true;
        Assert.True(filters.ShowMonetaryValueInteractions);

        filters.ShowAgents = false;
        Assert.False(filters.ShowActors);
        Assert.False(filters.ShowObjects);
        filters.ShowAgents = true;
        filters.ShowActors = false;
        Assert.True(filters.ShowAgents);
        filters.ShowObjects = false;
        Assert.False(filters.ShowAgents);

        // Four of the interaction kinds are off here and the parent is still on. It goes off only
        // when data interactions, the last one left, is turned off.
        filters.ShowMonetaryValueInteractions = false;
        filters.ShowIntangibleValueInteractions = false;
        filters.ShowGoodsInteractions = false;
        filters.ShowInformationInteractions = false;
        Assert.True(filters.ShowInteractions);
        filters.ShowDataInteractions = false;
        Assert.False(filters.ShowInteractions);
    }
}
