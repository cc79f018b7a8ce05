/*
 * Moves a racer through its ordered checkpoint list when it enters this trigger; clearing the last
 * checkpoint ends the race and sets winner and loser flags.
 */
using ECS;
using Entitas.Unity;
using System.Linq;
using UnityEngine;

[SelectionBase]
public class CheckpointBehaviour : MonoBehaviour
{
    public LayerMask racers;

    private void OnTriggerEnter(Collider other)
    {
        // Bit test on the layer mask: 1 << layer picks that layer's bit, so layer 8 tests bit 8.
        if ((racers.value & 1 << other.gameObject.layer) != 0)
        {
            var player = other.transform.parent.gameObject.GetEntityLink().entity as GameEntity;
            if (player != null && !player.hasSlots && player.hasRace)
            {
                // Only the head of the list counts, so checkpoints reached out of order are
                // ignored.
                if (player.race.checkPoints.First() == gameObject)
                {
                    player.race.checkPoints.RemoveAt(0);
                    var sources = GetComponentsInChildren<AudioSource>();
                    foreach (var source in sources)
                    {
                        source.Play();
                    }
                    if (player.race.checkPoints.Count == 0)
                    {
                        player.RemoveRace();
                        Contexts.sharedInstance.game.isRaceOver = true;
                        // The first finisher not already flagged loser wins, and every player
                        // without the winner flag then becomes a loser.
                        if (!player.isLoser)
                        {
                            player.isWinner = true;
                            foreach (GameEntity remaining in Contexts.sharedInstance.game.GetGroup(GameMatcher.Player))
                            {
                                remaining.isLoser = !remaining.isWinner;
                            }
                        }
                    }
                }
            }
        }
    }
}
