namespace FenneVo
{
    /// <summary>
    /// Monster pieces needed per card rating. Making a card takes the D count, raising a card to a
    /// rating takes that rating's count, and a dungeon slot filled with pieces takes what a card
    /// of the needed rating costs from pieces: making it and every rating-up to that rating.
    /// </summary>
    public static class CMonsterCardPiece
    {
        /// <summary>
        /// D..S, doubling per rating like the per-rating gold of an enhance material. D is 10: soul
        /// tops up only below the count, so UI_MakingPage's example (7 pieces + 600 soul = 9) needs 9+.
        /// </summary>
        static readonly int[] PieceMaxCount = { 10, 20, 40, 80, 160 };

        public static int MonsterCardPieceMaxCount(E_Rating eRating)
        {
            return PieceMaxCount[System.Math.Min((int)eRating, PieceMaxCount.Length - 1)];
        }

        public static int DungeonMonsterCardPieceMaxCount(E_Rating eRating)
        {
            int nCount = 0;
            for (int i = 0; i <= (int)eRating && i < PieceMaxCount.Length; ++i)
            {
                nCount += PieceMaxCount[i];
            }
            return nCount;
        }
    }
}
