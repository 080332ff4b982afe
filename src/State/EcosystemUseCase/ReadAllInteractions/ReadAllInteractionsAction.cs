/*
 * Request to load all interactions of the ecosystem named by EcosystemId into the current
 * ecosystem.
 */
namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.ReadAllInteractions;

public class ReadAllInteractionsAction
{
    public string EcosystemId { get; }

    public ReadAllInteractionsAction(string ecosystemId)
    {
        EcosystemId = ecosystemId;
    }
}
