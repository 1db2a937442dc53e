namespace Zombie3D { public class GameScene { } }
