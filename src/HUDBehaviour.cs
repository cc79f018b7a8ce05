/*
 * Rewrites the HUD's prompt and details texts from game events. A listener entity created in Start
 * receives course, cooking mode, racing mode and race-over events. Each handler sets both texts
 * and fires an animator trigger: Flash for mode changes, Pulse for course and race over.
 */
using UnityEngine;
using Entitas.Unity;
using UnityEngine.UI;

public class HUDBehaviour : MonoBehaviour, IGameCourseListener, ICarryingListener, ICookingModeListener, IRacingModeListener, IRaceOverListener
{
    Contexts _contexts;
    GameEntity _entity;
    public Text mainPrompt;
    public Text details;
    /// <summary>
    /// Shared tail for every course text; the leading blank lines push the controls hint below the
    /// description.
    /// </summary>
    const string Controls = "\n\n\n\n"
        +"<color=red>Best with 2 Players! WASD, Cursors, or Gamepad</color>";
    /// <summary>
    /// Shared middle for every course except Dessert, which writes its own wording.
    /// </summary>
    const string Gather = "\n\n"
        +"Gather <color=lime>Ingredients</color> and COOK them on the <color=cyan>Stove!</color>";


    Animator _animator;
    
    void Start()
    {
        // Blanks both texts before any event arrives.
        Clear();
        _contexts = Contexts.sharedInstance;
        _animator = GetComponent<Animator>();
        _entity = _contexts.game.CreateEntity();
        _entity.AddRaceOverListener(this);
        _entity.AddRacingModeListener(this);
        _entity.AddCookingModeListener(this);

        _entity.AddGameCourseListener(this);
    }

    void OnDestroy()
    {
        // Destroying the listener entity removes its listener components along with it.
        _entity.Destroy();
    }

    public void OnCookingMode(GameEntity entity)
    {
        // Cooking mode replaces the course text with gathering and dropping instructions.
        mainPrompt.text = "READY, SET, COOK!";
        details.text =
                "Find <color=cyan>Ingredients</color> and bring them to <color=orange>your Stove!</color>\n"
                +"<color=grey>(drop ones you don't want with <color=red>Space/Return/Button A</color>)</color>"
                ;
        _animator.SetTrigger("Flash");
    }

    public void OnRacingMode(GameEntity entity)
    {
        // Racing mode tells players to finish a lap before the other side completes its recipe.
        mainPrompt.text = "RACE IS ON";
        details.text = "Your cooker is full!\n<color=yellow>Race one Full Lap!</color>\nTry to finish <color=cyan>before</color> your opponent completes <color=orange>their recipe!</color>";
        _animator.SetTrigger("Flash");
    }

    public void OnRaceOver(GameEntity entity)
    {
        mainPrompt.text = "\nWinner, Winner\n \n<color=yellow>Chicken Dinner</color>";
        // Race over clears the details so only the winner banner shows.
        details.text = string.Empty;
        _animator.SetTrigger("Pulse");
    }


    /// <summary>
    /// Empty handler: carrying produces no HUD change.
    /// </summary>
    public void OnCarrying(GameEntity entity, GameObject ingredient)
    {
    }

    public void OnCourse(GameEntity entity, Courses value)
    {
        // Reads the course from the entity rather than the value argument; a course not listed
        // leaves the texts as they were but still pulses.
        switch (entity.course.value)
        {

            case Courses.Appetizer:
                mainPrompt.text = "Appetizer!";
                details.text = "Prepare a <color=cyan>small snack</color> to <color=orange>get your motor running!</color>"
                    +Gather
                    +Controls;
                break;

            case Courses.Fish:
                mainPrompt.text = "Fish, maybe?";
                details.text ="A <color=orange>lighter</color> meal makes a <color=cyan>harder course</color>"
                    + Gather
                    + Controls;
                break;
            case Courses.Main:
                mainPrompt.text = "Main Course!";
                details.text =
                    "Make sure your cooker is <color=cyan>firing on all cylinders!</color>"
                    +Gather
                    +Controls;
                break;
            case Courses.CheeseSalad:
                mainPrompt.text = "Cheese or Salad?";
                details.text = "A weird cruise into the <color=orange>cheesy twilight zone</color>"+Gather+Controls;
                break;
            case Courses.Dessert:
                mainPrompt.text = "Dessert";
                details.text = "Chocolate and <color=cyan>power drifts,</color> or can you <color=orange>cheese out</color> an easy win?\n\n"
                    +"Gather <color=lime>Ingredients</color> and bring them to the <color=cyan>Stove!</color>"
                    + Controls;
                break;
        }
        _animator.SetTrigger("Pulse");
    }

    public void Clear()
    {
        mainPrompt.text = string.Empty;
        details.text = string.Empty;
    }
}
