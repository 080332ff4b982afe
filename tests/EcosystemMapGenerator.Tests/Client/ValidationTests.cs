using Blazorise;
using Bunit;
using EcosystemMapGenerator.Core.Domain.Enums;
using EcosystemMapGenerator.Core.Domain.Model;
using EcosystemMapGenerator.Core.Domain.Validators;
using EcosystemMapGenerator.Presentation.Web.BlazorClient.Services;

namespace EcosystemMapGenerator.Tests.Client;

public class ValidationTests : BunitContext
{
    /// <summary>An edit cell as the tables build it: a TextEdit bound to one field, wrapped in a Validation.</summary>
    [Fact]
    public void FluentValidationHandlerChecksTheEditedFieldWithTheValidatorRules()
    {
        var role = new Role();
        var cut = Render<Validation>(p => p
            .Add(v => v.HandlerType, typeof(FluentValidationHandler<RoleValidator>))
            .AddChildContent<TextEdit>(t => t
                .Add(x => x.TextExpression, () => role.Name)
                .Add<ValidationError>(x => x.Feedback)));

        cut.Find("input").Input("");
        Assert.Equal(ValidationStatus.Error, cut.Instance.Status);
        Assert.Equal("'Name' must not be empty.", cut.Find(".invalid-feedback").TextContent);
        Assert.Contains("is-invalid", cut.Find("input").ClassName);

        cut.Find("input").Input("Buyer");
        Assert.Equal(ValidationStatus.Success, cut.Instance.Status);
        Assert.Empty(cut.FindAll(".invalid-feedback"));
        Assert.DoesNotContain("is-invalid", cut.Find("input").ClassName);
        Assert.Null(role.Name); // only a fresh Role is validated; the bound model is untouched
    }

    /// <summary>A value-type field cleared to null takes its default, so validation reports on it instead of throwing.</summary>
    [Fact]
    public void FluentValidationHandlerFillsAClearedValueTypeFieldWithItsDefault()
    {
        var interaction = new FluentValidationHandler<InteractionValidator>().SetPropertyValue(new Interaction { Cardinality = Cardinality.OneToMany }, "Cardinality", null);

        Assert.Equal(Cardinality.None, ((Interaction)interaction).Cardinality);
    }
}
