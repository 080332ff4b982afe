/*
 * Carries the interaction list fetched by ReadAllInteractionsActionEffect to the reducer, which
 * sets it as the current ecosystem's Interactions.
 */
using EcosystemMapGenerator.Core.Domain.Model;

namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.ReadAllInteractions;

public class ReadAllInteractionsResultAction
{
    public List<Interaction> Interactions { get; }

    public ReadAllInteractionsResultAction(List<Interaction> interactions)
    {
        Interactions = interactions;
    }
}
