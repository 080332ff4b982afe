/*
 * Request to load every agent of the ecosystem with EcosystemId from the server.
 */
namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.ReadAllAgents;

public class ReadAllAgentsAction
{
    public string EcosystemId { get; }

    public ReadAllAgentsAction(string ecosystemId)
    {
        EcosystemId = ecosystemId;
    }
}
