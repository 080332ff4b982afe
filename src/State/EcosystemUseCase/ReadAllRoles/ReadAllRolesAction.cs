/*
 * Request to load all roles of the ecosystem named by EcosystemId.
 */
namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.ReadAllRoles;

public class ReadAllRolesAction
{
    public string EcosystemId { get; }

    public ReadAllRolesAction(string ecosystemId)
    {
        EcosystemId = ecosystemId;
    }
}
