/*
 * Requests loading all interaction types from the server and carries no data.
 */
namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.State.InteractionTypeUseCase.ReadAllInteractionTypes;

public record ReadAllInteractionTypesAction;
