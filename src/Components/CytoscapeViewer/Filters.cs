/*
 * Holds the visibility switches for a graph view and keeps parent and child switches consistent.
 * Agents own the actor and object switches, and interactions own the five interaction-kind
 * switches. Setting a parent writes the same value into all its children, and clearing every child
 * clears the parent. Roles drive interactions through the ShowInteractions setter. Setters write
 * the backing fields directly, so a cascade does not rerun the children's own setter rules. Every
 * switch starts as true.
 */
namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.Components.CytoscapeViewer;

public class Filters
{
    public bool showRoles = true;
    private bool showAgents = true;
    private bool showActors = true;
    private bool showObjects = true;
    private bool showInteractions = true;
    private bool showMonetaryValueInteractions = true;
    private bool showIntangibleValueInteractions = true;
    private bool showGoodsInteractions = true;
    private bool showInformationInteractions = true;
    private bool showDataInteractions = true;

    /// <summary>
    /// Roles and interactions move together: setting ShowRoles to false clears all five interaction
    /// kinds through the ShowInteractions setter, and setting it to true turns them all back on.
    /// Changing interactions never alters showRoles.
    /// </summary>
    public bool ShowRoles
    {
        get => showRoles;
        set
        {
            showRoles = value;
            ShowInteractions = value;
        }
    }

    public bool ShowAgents
    {
        get => showAgents;
        set
        {
            showAgents = value;
            if (!showAgents)
            {
                showActors = false;
                showObjects = false;
            }
            else
            {
                showActors = true;
                showObjects = true;
            }
        }
    }

    /// <summary>
    /// Clearing the last of actors and objects clears agents, but turning either back on leaves
    /// showAgents false; only the ShowAgents setter sets it to true again.
    /// </summary>
    public bool ShowActors
    {
        get => showActors;
        set
        {
            showActors = value;
            if (!showActors && !showObjects)
            {
                showAgents = false;
            }
        }
    }

    public bool ShowObjects
    {
        get => showObjects;
        set
        {
            showObjects = value;
            if (!showActors && !showObjects)
            {
                showAgents = false;
            }
        }
    }

    public bool ShowInteractions
    {
        get => showInteractions;
        set
        {
            showInteractions = value;
            if (!showInteractions)
            {
                showMonetaryValueInteractions = false;
                showIntangibleValueInteractions = false;
                showGoodsInteractions = false;
                showInformationInteractions = false;
                showDataInteractions = false;
            }
            else
            {
                showMonetaryValueInteractions = true;
                showIntangibleValueInteractions = true;
                showGoodsInteractions = true;
                showInformationInteractions = true;
                showDataInteractions = true;
            }
        }
    }

    /// <summary>
    /// Each interaction-kind setter writes its own field and then calls SetShowInteractions, which
    /// can only clear the parent flag.
    /// </summary>
    public bool ShowMonetaryValueInteractions
    {
        get => showMonetaryValueInteractions;
        set
        {
            showMonetaryValueInteractions = value;
            SetShowInteractions();
        }
    }

    public bool ShowIntangibleValueInteractions
    {
        get => showIntangibleValueInteractions;
        set
        {
            showIntangibleValueInteractions = value;
            SetShowInteractions();
        }
    }

    public bool ShowGoodsInteractions
    {
        get => showGoodsInteractions;
        set
        {
            showGoodsInteractions = value;
            SetShowInteractions();
        }
    }

    public bool ShowInformationInteractions
    {
        get => showInformationInteractions;
        set
        {
            showInformationInteractions = value;
            SetShowInteractions();
        }
    }

    public bool ShowDataInteractions
    {
        get => showDataInteractions;
        set
        {
            showDataInteractions = value;
            SetShowInteractions();
        }
    }

    /// <summary>
    /// Clears showInteractions once all five kinds are off, and otherwise leaves it untouched, so
    /// it never sets the flag to true. Example: with all kinds on, turning off four still leaves
    /// showInteractions true. Turning off the fifth makes it false, and turning one kind back on
    /// keeps it false until ShowInteractions itself is set.
    /// </summary>
    private void SetShowInteractions()
    {
        if (!showMonetaryValueInteractions &&
            !showIntangibleValueInteractions &&
            !showGoodsInteractions &&
            !showInformationInteractions &&
            !showDataInteractions)
        {
            showInteractions = false;
        }
    }
}
