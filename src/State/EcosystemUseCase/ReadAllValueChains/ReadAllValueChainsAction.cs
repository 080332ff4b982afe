/*
 * Request to load every value chain of the ecosystem named by EcosystemId from the server.
 */
namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.ReadAllValueChains;

public class ReadAllValueChainsAction
{
    public string EcosystemId { get; }

    public ReadAllValueChainsAction(string ecosystemId)
    {
        EcosystemId = ecosystemId;
    }
}
