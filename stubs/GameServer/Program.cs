// Stand-in game server program: runs GameServer on 127.0.0.1 until Ctrl+C.
using System;
using System.Threading;

namespace GameServer
{
    public class Program
    {
        /// <summary>
        /// The server with every feature's answers attached, not yet started.
        /// </summary>
        public static GameServer CreateServer()
        {
            GameServer server = new GameServer();
            RoomAnswers rooms = RoomAnswers.Attach(server);
            ProfileAnswers profiles = ProfileAnswers.Attach(server, rooms);
            PhotoAnswers.Attach(server);
            ItemAnswers items = ItemAnswers.Attach(server, profiles);
            MallAnswers mall = MallAnswers.Attach(server, items);
            SpecialMallAnswers.Attach(server, items, mall);
            ChargeAnswers.Attach(server, items);
            VipAnswers.Attach(server, items);
            FriendAnswers friends = FriendAnswers.Attach(server);
            MailAnswers.Attach(server, friends, items);
            AmusementAnswers amusement = AmusementAnswers.Attach(server, items);
            SocialAnswers social = SocialAnswers.Attach(server, mall);
            ActivityAnswers activities = ActivityAnswers.Attach(server, items);
            QuestAnswers.Attach(server, items);
            FestivalAnswers.Attach(server, items);
            CatTreasureAnswers.Attach(server, items);
            DanceGroupAnswers groups = DanceGroupAnswers.Attach(server, items, mall, rooms);
            BigMamaAnswers.Attach(server, groups);
            ChallengeAnswers.Attach(server, groups);
            RecruitAnswers.Attach(server, groups);
            CeremonyAnswers.Attach(server, groups);
            EmblemAnswers.Attach(server, groups, items);
            FairyAnswers.Attach(server, groups, rooms);
            ChatAnswers.Attach(server, groups.GroupOf, friends);
            CatWalkAnswers.Attach(server, groups, items);
            LanternAnswers.Attach(server, rooms, items, mall, friends);
            MagicArrayAnswers.Attach(server, items);
            PuzzleAnswers.Attach(server, items);
            ShowAnswers.Attach(server);
            StarShowAnswers.Attach(server, items);
            WeddingAnswers weddings = WeddingAnswers.Attach(server, social);
            InfoCenterAnswers.Attach(server);
            RedEnvelopeAnswers.Attach(server, social);
            RankingAnswers.Attach(server, rooms);
            MedalAnswers.Attach(server, items);
            HandbookAnswers.Attach(server, items);
            ClothEffectAnswers.Attach(server, items, rooms, amusement);
            VehicleAnswers.Attach(server, items, weddings);
            ExchangeSealAnswers.Attach(server, items, activities);
            return server;
        }

        public static int Main(string[] args)
        {
            int port = GameServer.DefaultPort;
            if (args.Length > 0 && !int.TryParse(args[0], out port))
            {
                Console.Error.WriteLine("usage: GameServer [port]");
                return 1;
            }
            GameServer server = CreateServer();
            server.Start(port);
            Console.WriteLine("GameServer listening on 127.0.0.1:" + server.Port + ", photos and assets on 127.0.0.1:" + PhotoAnswers.DefaultPort);
            ManualResetEvent quit = new ManualResetEvent(false);
            Console.CancelKeyPress += (sender, e) => { e.Cancel = true; quit.Set(); };
            quit.WaitOne();
            server.Stop();
            return 0;
        }
    }
}
