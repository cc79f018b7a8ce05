using System;
using System.Collections.Generic;
using Xunit;

namespace Game.Tests
{
    public class EntitasRulesTests
    {
        [Fact]
        public void UniqueModeFlagsKeepOneEntity()
        {
            var game = new GameContext();

            game.isCookingMode = true;
            game.isCookingMode = true;
            Assert.Equal(1, game.GetGroup(GameMatcher.CookingMode).count);
            game.isCookingMode = false;
            Assert.Null(game.cookingModeEntity);
            Assert.Equal(0, game.count);

            game.isRacingMode = true;
            game.CreateEntity().isRacingMode = true;
            Assert.Throws<InvalidOperationException>(() => game.isRacingMode);
        }

        [Fact]
        public void GeneratedAccessorsAddReplaceRemoveAndReuseComponents()
        {
            var game = new GameContext();
            var a = game.CreateEntity();
            var b = game.CreateEntity();

            a.AddName("A");
            Assert.Throws<InvalidOperationException>(() => a.AddName("again"));
            b.ReplaceName("B");
            Assert.Equal("B", b.name.value);
            var removed = a.name;
            a.RemoveName();
            var c = game.CreateEntity();
            c.AddName("C");
            Assert.Same(removed, c.name);
            Assert.Equal("C", c.name.value);

            IRaceOverListener listener = new RaceOverBehaviour();
            a.AddRaceOverListener(listener);
            a.AddRaceOverListener(listener);
            a.RemoveRaceOverListener(listener);
            Assert.Single(a.raceOverListener.value);
            a.RemoveRaceOverListener(listener, false);
            Assert.True(a.hasRaceOverListener);
            Assert.Empty(a.raceOverListener.value);
            a.AddRaceOverListener(listener);
            a.RemoveRaceOverListener(listener);
            Assert.False(a.hasRaceOverListener);
        }

        [Fact]
        public void MatchersSelectTheRightEntitiesInGroupsThatStayCurrent()
        {
            var game = new GameContext();
            var namedPlayers = game.GetGroup(GameMatcher.AllOf(GameMatcher.Player, GameMatcher.Name));
            var namedPlayersByIndex = game.GetGroup(GameMatcher.AllOf(GameComponentsLookup.Player, GameComponentsLookup.Name));
            var finishers = game.GetGroup(GameMatcher.AnyOf(GameComponentsLookup.Winner, GameComponentsLookup.Loser));
            var finishersByMatcher = game.GetGroup(GameMatcher.AnyOf(GameMatcher.Winner, GameMatcher.Loser));
            var player = game.CreateEntity();
            var winner = game.CreateEntity();
            var loser = game.CreateEntity();

            player.isPlayer = true;
            Assert.Empty(namedPlayers);
            player.AddName("P");
            winner.isWinner = true;
            loser.isLoser = true;
            Assert.Equal(new[] { player }, namedPlayers);
            Assert.Equal(new[] { player }, namedPlayersByIndex);
            Assert.Equal(new[] { winner, loser }, finishers);
            Assert.Equal(new[] { winner, loser }, finishersByMatcher);

            winner.isWinner = false;
            player.RemoveName();
            Assert.Equal(new[] { loser }, finishers);
            Assert.Empty(namedPlayersByIndex);
        }
    }
}
