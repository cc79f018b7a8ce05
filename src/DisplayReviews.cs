/*
 * Builds one panel per reviewed meal when the scene starts, filling its text with chef name,
 * verdict, an optional driving compliment and the score; reviews added after Start are not shown.
 */
using Entitas;
using ECS;
using UnityEngine;
using UnityEngine.UI;

public class DisplayReviews : MonoBehaviour
{
    public GameObject panelPrefab;

    // Start is called before the first frame update
    void Start()
    {
        var cxt = Contexts.sharedInstance.meal;
        var group = cxt.GetGroup(MealMatcher.AllOf(MealMatcher.Review));
        foreach (var review in group)
        {
            // Meals whose chef player has no action set get no panel.
            if (!review.chef.player.hasActionSet)
            {
                continue;
            }
            var panel = Instantiate(panelPrefab, transform);
            var chef = review.chef.player.name.value;
            var score = review.review.score;
            var verdict = review.review.verdict;
            var driving = string.Empty;
            if (!review.chef.player.isLoser)
            {
                var drivingReviews = new string[] {
                    " And you are a michelin driver. ",
                    "You are a remarkable driver. ",
                    " You have really good driving skills. "
                };
                // Only non-losers get a compliment; the int form of Random.Range excludes the
                // upper bound, so the index is 0 to 2.
                var which = Random.Range(0, drivingReviews.Length);
                driving = drivingReviews[which];
            }
            var reviewText = " Cook: "+chef+" \n \n"+verdict+"\n"+driving+" \n\n\n" +  score + " Points";
            Text display = panel.gameObject.GetComponentInChildren<Text>();
            display.text = reviewText;
        }
    }
}
