/*
 * Maps integer effect keys to prefab paths and keeps, per manager, a cache of loaded prefabs and
 * pooled instances for them. The static Init fills EffectCallFunc with key-to-builder delegates,
 * and every builder returns a path under PrefabSkill. The lookup methods resolve a key through
 * that table, load the prefab through AssetManager on first use, keep it in an EffectList inside
 * EffectMgr and instantiate copies from it. GetStorageEffect also restarts each instance through
 * EffectCommonInit, while StockEffect and StockEffectAsync only warm the cache ahead of time. Init
 * must run before any lookup, and Instance is set only once a manager's Awake has run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The registration table, its init flag and the Instance reference are static, so every
/// EffectManager shares them. The prefab cache EffectMgr belongs to each component. Two managers in
/// a scene would therefore load and pool effects separately but resolve keys through the same
/// table.
/// </summary>
public class EffectManager:MonoBehaviour
{
        /// <summary>
        /// Left empty because Unity creates MonoBehaviours itself. Setup happens in Awake and in
        /// the static Init, not here.
        /// </summary>
        public EffectManager ()
        {
        }

        /// <summary>
        /// Signature of every path builder: it receives the key it was registered under and returns
        /// a resource path string. Only CardSkill_CTN reads that key; every other builder ignores
        /// it and returns a fixed path. That is why one builder can be registered under several
        /// keys and still give each of them the same result.
        /// </summary>
        private delegate string CreateEffect (int Key);

        /// <summary>
        /// Static key-to-builder table, filled only by Init. Until Init runs it is empty.
        /// ContainsKey is then false for every key, and GetStorageEffect and StockEffect return
        /// null or false. GetEffect, StockEffectAsync and GetEffectPath throw KeyNotFoundException
        /// from the dictionary indexer.
        /// </summary>
        static Dictionary<int,CreateEffect> EffectCallFunc = new Dictionary<int, CreateEffect> ();

        /// <summary>
        /// Per-instance cache keyed by effect key. Each EffectList holds the loaded prefab in clone
        /// plus the instances pushed to it. An entry exists only once a key has been requested or
        /// stocked, and it lasts until DestroyKey, DestroyAll or OnDestroy. Keys whose builders
        /// return the same path still get separate entries, so that prefab is referenced once per
        /// key and pooled separately.
        /// </summary>
        Dictionary<int,EffectList> EffectMgr = new Dictionary<int, EffectList> ();

        /// <summary>
        /// Guards Init so the table is filled once. Because it is static, it outlives any single
        /// manager, and a manager created later reuses the table filled for an earlier one.
        /// </summary>
        static bool bInit = false;

        /// <summary>
        /// Set by Awake and cleared by OnDestroy. When several managers wake, each overwrites it,
        /// so Instance returns the most recently awakened one.
        /// </summary>
        static EffectManager s_Instance;

        /// <summary>
        /// Read-only access to the current manager. It is null before any Awake and after
        /// OnDestroy, so code that may run during scene setup or teardown should check it before
        /// use.
        /// </summary>
        public static EffectManager Instance {
                get { return s_Instance; }
        }

        void Awake ()
        {
                // Registers this component as the shared instance. It does not call Init, so the
                // key table must be filled separately before effects are requested.
                s_Instance = this;
        }

        /// <summary>
        /// Fills the static key table. Each key gets one builder delegate, and several keys may
        /// share a builder, as in the monster blocks and the card skill keys below. Dictionary.Add
        /// throws ArgumentException for a key already present, so a key added here must appear only
        /// once in this method.
        /// </summary>
        public static void Init ()
        {
                // Later calls return here. Init can therefore be called from several places
                // without Add meeting keys it has already stored and throwing.
                if (bInit) {
                        return;
                }
                bInit = true;
                // First character group. Keys 1 to 6 return Eff_cha1_attack_1 to _6 and key 7
                // returns the jumpattack prefab. The keys after them pair a base key with
                // follow-ups; for example, 21 returns Eff_cha1_skill2_sting_0 while 10013, 10014
                // and 10015 return sting_1, sting_2 and sting_3.
                EffectCallFunc.Add (1, CreateEffect_1);
                EffectCallFunc.Add (2, CreateEffect_2);
                EffectCallFunc.Add (3, CreateEffect_3);
                EffectCallFunc.Add (4, CreateEffect_4);
                EffectCallFunc.Add (5, CreateEffect_5);
                EffectCallFunc.Add (6, CreateEffect_6);
                EffectCallFunc.Add (7, CreateEffect_7);
                EffectCallFunc.Add (11, CreateEffect_11);
                EffectCallFunc.Add (21, CreateEffect_21);
                EffectCallFunc.Add (10013, CreateEffect_10013);
                EffectCallFunc.Add (10014, CreateEffect_10014);
                EffectCallFunc.Add (10015, CreateEffect_10015);
                // Key 31 and keys 10022 to 10024 form the skill3 series _0 to _3. Entries are not
                // in numeric order, which has no effect because lookup goes through a dictionary.
                EffectCallFunc.Add (31, CreateEffect_31);
                EffectCallFunc.Add (10022, CreateEffect_10022);
                EffectCallFunc.Add (10023, CreateEffect_10023);
                EffectCallFunc.Add (10024, CreateEffect_10024);
                // Keys 41 and 42 map to the defence and Perfect_avoid prefabs. Key 51 with 10028
                // to 10030, and 61 with 10031 to 10033, give the counterbuff and counterattack
                // series _0 to _3 in the same pattern as the sting series.
                EffectCallFunc.Add (41, CreateEffect_41);
                EffectCallFunc.Add (42, CreateEffect_42);
                EffectCallFunc.Add (51, CreateEffect_51);
                EffectCallFunc.Add (10028, CreateEffect_10028);
                EffectCallFunc.Add (10029, CreateEffect_10029);
                EffectCallFunc.Add (10030, CreateEffect_10030);
                EffectCallFunc.Add (61, CreateEffect_61);
                EffectCallFunc.Add (10031, CreateEffect_10031);
                EffectCallFunc.Add (10032, CreateEffect_10032);
                EffectCallFunc.Add (10033, CreateEffect_10033);
                // Keys 71, 72 and 73 return Eff_cha1_skill4_effect, Eff_skill4_start and
                // Sword_cutin. The six-digit keys 100011 to 100073 return further cha1 prefabs,
                // such as Eff_cha1_skill1_trail for 100011 and Eff_cha1_skill4_flash for 100073.
                EffectCallFunc.Add (71, CreateEffect_71);
                EffectCallFunc.Add (72, CreateEffect_72);
                EffectCallFunc.Add (73, CreateEffect_73);
                EffectCallFunc.Add (100011, CreateEffect_100011);
                EffectCallFunc.Add (100021, CreateEffect_100021);
                EffectCallFunc.Add (100042, CreateEffect_100042);
                EffectCallFunc.Add (100061, CreateEffect_100061);
                EffectCallFunc.Add (100073, CreateEffect_100073);

                // Keys 50002 to 50005 return hit prefabs from the Character folder: the normal,
                // critical and jump hits and the cha1 skill1 hit.
                EffectCallFunc.Add (50002, CreateEffect_50002);
                EffectCallFunc.Add (50003, CreateEffect_50003);
                EffectCallFunc.Add (50004, CreateEffect_50004);
                EffectCallFunc.Add (50005, CreateEffect_50005);

                // Second character group, laid out like the first: 101 to 107 for the cha2 attack
                // and jumpattack prefabs, 111 with 10107 to 10109 for skill1, 121 with 10113 to
                // 10115 for skill2, and 131 with 10122 to 10124 for the skill3 quickshot series.
                EffectCallFunc.Add (101, CreateEffect_101);
                EffectCallFunc.Add (102, CreateEffect_102);
                EffectCallFunc.Add (103, CreateEffect_103);
                EffectCallFunc.Add (104, CreateEffect_104);
                EffectCallFunc.Add (105, CreateEffect_105);
                EffectCallFunc.Add (106, CreateEffect_106);
                EffectCallFunc.Add (107, CreateEffect_107);
                EffectCallFunc.Add (111, CreateEffect_111);
                EffectCallFunc.Add (10107, CreateEffect_10107);
                EffectCallFunc.Add (10108, CreateEffect_10108);
                EffectCallFunc.Add (10109, CreateEffect_10109);
                EffectCallFunc.Add (121, CreateEffect_121);
                EffectCallFunc.Add (10113, CreateEffect_10113);
                EffectCallFunc.Add (10114, CreateEffect_10114);
                EffectCallFunc.Add (10115, CreateEffect_10115);
                EffectCallFunc.Add (131, CreateEffect_131);
                EffectCallFunc.Add (10122, CreateEffect_10122);
                EffectCallFunc.Add (10123, CreateEffect_10123);
                EffectCallFunc.Add (10124, CreateEffect_10124);
                // Key 141 returns Eff_cha2_dodge_2, while 100141, registered further down, returns
                // dodge_1. Key 142 returns Eff_cha2_Perfect_avoid.
                EffectCallFunc.Add (141, CreateEffect_141);
                EffectCallFunc.Add (142, CreateEffect_142);
                EffectCallFunc.Add (151, CreateEffect_151);
                EffectCallFunc.Add (10128, CreateEffect_10128);
                EffectCallFunc.Add (10129, CreateEffect_10129);
                EffectCallFunc.Add (10130, CreateEffect_10130);
                EffectCallFunc.Add (161, CreateEffect_161);
                EffectCallFunc.Add (10131, CreateEffect_10131);
                EffectCallFunc.Add (10132, CreateEffect_10132);
                EffectCallFunc.Add (10133, CreateEffect_10133);
                // Key 171 returns the cha2 skill4 effect and 173 the Archer_cutin prefab. No key
                // 172 is registered anywhere in Init, so a request for it is treated like any
                // other unregistered key.
                EffectCallFunc.Add (171, CreateEffect_171);
                EffectCallFunc.Add (173, CreateEffect_173);

                // Six-digit keys for cha2: the shot prefabs for 100105, 100107 and 100111, dodge_1
                // for 100141, avoid_text for 100142 and counterattack_shadow for 100161.
                EffectCallFunc.Add (100105, CreateEffect_100105);
                EffectCallFunc.Add (100107, CreateEffect_100107);
                EffectCallFunc.Add (100111, CreateEffect_100111);
                EffectCallFunc.Add (100141, CreateEffect_100141);
                EffectCallFunc.Add (100142, CreateEffect_100142);
                EffectCallFunc.Add (100161, CreateEffect_100161);

                // Keys 50010 and 50011 return the cha2 normal and critical hit prefabs. From 201
                // on, the third character group repeats the layout of the first two with cha3
                // paths.
                EffectCallFunc.Add (50010, CreateEffect_50010);
                EffectCallFunc.Add (50011, CreateEffect_50011);
                EffectCallFunc.Add (201, CreateEffect_201);
                EffectCallFunc.Add (202, CreateEffect_202);
                EffectCallFunc.Add (203, CreateEffect_203);
                EffectCallFunc.Add (204, CreateEffect_204);
                EffectCallFunc.Add (205, CreateEffect_205);
                EffectCallFunc.Add (206, CreateEffect_206);
                EffectCallFunc.Add (207, CreateEffect_207);
                EffectCallFunc.Add (211, CreateEffect_211);
                EffectCallFunc.Add (10207, CreateEffect_10207);
                EffectCallFunc.Add (10208, CreateEffect_10208);
                EffectCallFunc.Add (10209, CreateEffect_10209);
                EffectCallFunc.Add (221, CreateEffect_221);
                EffectCallFunc.Add (10213, CreateEffect_10213);
                EffectCallFunc.Add (10214, CreateEffect_10214);
                EffectCallFunc.Add (10215, CreateEffect_10215);
                EffectCallFunc.Add (231, CreateEffect_231);
                EffectCallFunc.Add (10225, CreateEffect_10225);
                EffectCallFunc.Add (10226, CreateEffect_10226);
                EffectCallFunc.Add (10227, CreateEffect_10227);
                EffectCallFunc.Add (241, CreateEffect_241);
                // Keys 242 and 100242 have their own builders, but those builders return cha2
                // paths: the same Eff_cha2_Perfect_avoid and Eff_cha2_avoid_text used by 142 and
                // 100142. Since EffectMgr is keyed by effect key, 142 and 242 each keep their own
                // prefab reference and their own pool.
                EffectCallFunc.Add (242, CreateEffect_242);
               
                EffectCallFunc.Add (100242, CreateEffect_100242);
                // Key 251 with 10228 to 10230, and 261 with 10231 to 10233, give the cha3
                // counterbuff and counterattack series. Key 271 returns Eff_cha3_skill4.
                EffectCallFunc.Add (251, CreateEffect_251);
                EffectCallFunc.Add (10228, CreateEffect_10228);
                EffectCallFunc.Add (10229, CreateEffect_10229);
                EffectCallFunc.Add (10230, CreateEffect_10230);
                EffectCallFunc.Add (261, CreateEffect_261);
                EffectCallFunc.Add (10231, CreateEffect_10231);
                EffectCallFunc.Add (10232, CreateEffect_10232);
                EffectCallFunc.Add (10233, CreateEffect_10233);
                EffectCallFunc.Add (271, CreateEffect_271);

                // Key 273 returns Thief_cutin and 50006 the Eff_skillstart prefab, closing the
                // character keys.
                EffectCallFunc.Add (273, CreateEffect_273);
                EffectCallFunc.Add (50006, CreateEffect_50006);

                //通用Effect
                EffectCallFunc.Add (1001, CreateEffect_1001);
                // Shared effects. Their paths lie under PrefabSkill/EffectGen, except 50202, 70001
                // and 70002, which point into PrefabSkill/UI. They cover revival, buffs and buff
                // icons, super armour, status conditions and their hit prefabs, damage and
                // damage-font prefabs, summons, death, jump, landing, knockdown, part destruction
                // and coin effects.
                EffectCallFunc.Add (30001, CreateEffect_30001);
                EffectCallFunc.Add (30002, CreateEffect_30002);
                EffectCallFunc.Add (30003, CreateEffect_30003);
                EffectCallFunc.Add (30004, CreateEffect_30004);
                EffectCallFunc.Add (30011, CreateEffect_30011);
                EffectCallFunc.Add (30012, CreateEffect_30012);
                EffectCallFunc.Add (30013, CreateEffect_30013);
                EffectCallFunc.Add (30031, CreateEffect_30031);
                EffectCallFunc.Add (30032, CreateEffect_30032);
                EffectCallFunc.Add (30033, CreateEffect_30033);
                EffectCallFunc.Add (30034, CreateEffect_30034);
                EffectCallFunc.Add (30090, CreateEffect_30090);
                EffectCallFunc.Add (30091, CreateEffect_30091);
                EffectCallFunc.Add (30101, CreateEffect_30101);
                EffectCallFunc.Add (30201, CreateEffect_30201);
                EffectCallFunc.Add (30202, CreateEffect_30202);
                EffectCallFunc.Add (30203, CreateEffect_30203);
                EffectCallFunc.Add (30301, CreateEffect_30301);
                EffectCallFunc.Add (30302, CreateEffect_30302);
                EffectCallFunc.Add (30303, CreateEffect_30303);
                EffectCallFunc.Add (30401, CreateEffect_30401);
                EffectCallFunc.Add (30501, CreateEffect_30501);
                EffectCallFunc.Add (31101, CreateEffect_31101);
                EffectCallFunc.Add (31102, CreateEffect_31102);
                EffectCallFunc.Add (31103, CreateEffect_31103);
                // Key 31104 here and 60005 below both resolve to Eff_gen_knockdown through
                // separate builders. When both are used, each gets its own cache entry for that
                // one prefab.
                EffectCallFunc.Add (31104, CreateEffect_31104);
                EffectCallFunc.Add (32001, CreateEffect_32001);
                EffectCallFunc.Add (32002, CreateEffect_32002);
                EffectCallFunc.Add (32003, CreateEffect_32003);
                EffectCallFunc.Add (32004, CreateEffect_32004);
                EffectCallFunc.Add (32005, CreateEffect_32005);
                EffectCallFunc.Add (50000, CreateEffect_50000);
                EffectCallFunc.Add (50001, CreateEffect_50001);
                EffectCallFunc.Add (50100, CreateEffect_50100);
                EffectCallFunc.Add (50101, CreateEffect_50101);
                EffectCallFunc.Add (50103, CreateEffect_50103);
                EffectCallFunc.Add (50104, CreateEffect_50104);
                EffectCallFunc.Add (50200, CreateEffect_50200);
                EffectCallFunc.Add (50201, CreateEffect_50201);
                EffectCallFunc.Add (50202, CreateEffect_50202);
                // Keys 150201 and 150202 return the summon sub_1 and sub_2 prefabs. Keys 150203 to
                // 150205 return the same plain Eff_gen_Moncard_summon path that 50201 uses.
                EffectCallFunc.Add (150201, CreateEffect_150201);
                EffectCallFunc.Add (150202, CreateEffect_150202);
                EffectCallFunc.Add (150203, CreateEffect_150203);
                EffectCallFunc.Add (150204, CreateEffect_150204);
                EffectCallFunc.Add (150205, CreateEffect_150205);
                // Keys 60000 to 60006 cover death, monster death, jump, double jump, landing,
                // knockdown and boss part destruction. Key 160006 returns the part destruction
                // text prefab, and 70001 and 70002 return the coin prefabs from the UI folder.
                EffectCallFunc.Add (60000, CreateEffect_60000);
                EffectCallFunc.Add (60001, CreateEffect_60001);
                EffectCallFunc.Add (60002, CreateEffect_60002);
                EffectCallFunc.Add (60003, CreateEffect_60003);
                EffectCallFunc.Add (60004, CreateEffect_60004);
                EffectCallFunc.Add (60005, CreateEffect_60005);
                EffectCallFunc.Add (60006, CreateEffect_60006);
                EffectCallFunc.Add (160006, CreateEffect_160006);
                EffectCallFunc.Add (70001, CreateEffect_70001);
                EffectCallFunc.Add (70002, CreateEffect_70002);
                //fromMonster
                EffectCallFunc.Add (1201, CreateEffect_1201);
                EffectCallFunc.Add (1202, CreateEffect_1202);
                EffectCallFunc.Add (1203, CreateEffect_1202);
                EffectCallFunc.Add (1204, CreateEffect_1201);
                EffectCallFunc.Add (1205, CreateEffect_1201);
                EffectCallFunc.Add (1206, CreateEffect_1202);
                EffectCallFunc.Add (1207, CreateEffect_1201);
                EffectCallFunc.Add (101201, CreateEffect_101201);

                // Frog block: 1211, 1216 and 1217 share CreateEffect_1211, and 1212 to 1215 share
                // the spit builder CreateEffect_1212. Keys 101202 and 101203 return the attack and
                // end prefabs of the second frog skill.
                EffectCallFunc.Add (1211, CreateEffect_1211);
                EffectCallFunc.Add (1212, CreateEffect_1212);
                EffectCallFunc.Add (1213, CreateEffect_1212);
                EffectCallFunc.Add (1214, CreateEffect_1212);
                EffectCallFunc.Add (1215, CreateEffect_1212);
                EffectCallFunc.Add (1216, CreateEffect_1211);
                EffectCallFunc.Add (1217, CreateEffect_1211);
                EffectCallFunc.Add (101202, CreateEffect_101202);
                EffectCallFunc.Add (101203, CreateEffect_101203);

                // Mole block: only 1221 and 1227 use the first builder, and 1222 to 1226 all
                // resolve to Mon13_mole_attackSkill2_attack. Key 101222 returns its start prefab.
                // To give one of these keys its own prefab, register a new builder for that key;
                // editing the shared builder would change every key mapped to it.
                EffectCallFunc.Add (1221, CreateEffect_1221);
                EffectCallFunc.Add (1222, CreateEffect_1222);
                EffectCallFunc.Add (1223, CreateEffect_1222);
                EffectCallFunc.Add (1224, CreateEffect_1222);
                EffectCallFunc.Add (1225, CreateEffect_1222);
                EffectCallFunc.Add (1226, CreateEffect_1222);
                EffectCallFunc.Add (1227, CreateEffect_1221);
                EffectCallFunc.Add (101222, CreateEffect_101222);

                // Mon19 wildboar block: 1231, 1233 and 1237 map to the skill1 attack prefab, 1232
                // and 1234 to 1236 map to skill2, and 101231 maps to the skill1 dash.
                EffectCallFunc.Add (1231, CreateEffect_1231);
                EffectCallFunc.Add (1232, CreateEffect_1232);
                EffectCallFunc.Add (1233, CreateEffect_1231);
                EffectCallFunc.Add (1234, CreateEffect_1232);
                EffectCallFunc.Add (1235, CreateEffect_1232);
                EffectCallFunc.Add (1236, CreateEffect_1232);
                EffectCallFunc.Add (1237, CreateEffect_1231);
                EffectCallFunc.Add (101231, CreateEffect_101231);

                // Lizard block: five keys (1241, 1243, 1244, 1245 and 1247) share the skill1
                // builder, and two (1242 and 1246) share skill2.
                EffectCallFunc.Add (1241, CreateEffect_1241);
                EffectCallFunc.Add (1242, CreateEffect_1242);
                EffectCallFunc.Add (1243, CreateEffect_1241);
                EffectCallFunc.Add (1244, CreateEffect_1241);
                EffectCallFunc.Add (1245, CreateEffect_1241);
                EffectCallFunc.Add (1246, CreateEffect_1242);
                EffectCallFunc.Add (1247, CreateEffect_1241);

                // Monkey block: 1251, 1256 and 1257 use skill1, while 1252 to 1255 use skill2.
                EffectCallFunc.Add (1251, CreateEffect_1251);
                EffectCallFunc.Add (1252, CreateEffect_1252);
                EffectCallFunc.Add (1253, CreateEffect_1252);
                EffectCallFunc.Add (1254, CreateEffect_1252);
                EffectCallFunc.Add (1255, CreateEffect_1252);
                EffectCallFunc.Add (1256, CreateEffect_1251);
                EffectCallFunc.Add (1257, CreateEffect_1251);

                // Ghost block: 1261 and 1265 to 1267 use skill1, 1262 to 1264 use the skill2
                // attack, and 101262 returns the skill2 dash prefab.
                EffectCallFunc.Add (1261, CreateEffect_1261);
                EffectCallFunc.Add (1262, CreateEffect_1262);
                EffectCallFunc.Add (1263, CreateEffect_1262);
                EffectCallFunc.Add (1264, CreateEffect_1262);
                EffectCallFunc.Add (1265, CreateEffect_1261);
                EffectCallFunc.Add (1266, CreateEffect_1261);
                EffectCallFunc.Add (1267, CreateEffect_1261);
                EffectCallFunc.Add (101262, CreateEffect_101262);

                // Mummy block: 1271 and 1273 to 1275 use skill1, and 1272, 1276 and 1277 use
                // CreateEffect_1272. That builder returns attackSkill2_2, while 101272 returns
                // attackSkill2_1.
                EffectCallFunc.Add (1271, CreateEffect_1271);
                EffectCallFunc.Add (1272, CreateEffect_1272);
                EffectCallFunc.Add (1273, CreateEffect_1271);
                EffectCallFunc.Add (1274, CreateEffect_1271);
                EffectCallFunc.Add (1275, CreateEffect_1271);
                EffectCallFunc.Add (1276, CreateEffect_1272);
                EffectCallFunc.Add (1277, CreateEffect_1272);
                EffectCallFunc.Add (101272, CreateEffect_101272);

                // Mon49 block: 1281, 1286 and 1287 use skill1, and 1282 to 1285 use skill2.
                EffectCallFunc.Add (1281, CreateEffect_1281);
                EffectCallFunc.Add (1282, CreateEffect_1282);
                EffectCallFunc.Add (1283, CreateEffect_1282);
                EffectCallFunc.Add (1284, CreateEffect_1282);
                EffectCallFunc.Add (1285, CreateEffect_1282);
                EffectCallFunc.Add (1286, CreateEffect_1281);
                EffectCallFunc.Add (1287, CreateEffect_1281);

                // Mon55 block: 1291, 1296 and 1297 use skill1, and 1292 to 1295 use skill2.
                EffectCallFunc.Add (1291, CreateEffect_1291);
                EffectCallFunc.Add (1292, CreateEffect_1292);
                EffectCallFunc.Add (1293, CreateEffect_1292);
                EffectCallFunc.Add (1294, CreateEffect_1292);
                EffectCallFunc.Add (1295, CreateEffect_1292);
                EffectCallFunc.Add (1296, CreateEffect_1291);
                EffectCallFunc.Add (1297, CreateEffect_1291);

                // Mon61 block: 1301 and 1305 to 1307 use skill1, and 1302 to 1304 use skill2.
                EffectCallFunc.Add (1301, CreateEffect_1301);
                EffectCallFunc.Add (1302, CreateEffect_1302);
                EffectCallFunc.Add (1303, CreateEffect_1302);
                EffectCallFunc.Add (1304, CreateEffect_1302);
                EffectCallFunc.Add (1305, CreateEffect_1301);
                EffectCallFunc.Add (1306, CreateEffect_1301);
                EffectCallFunc.Add (1307, CreateEffect_1301);

                // Mon67 block: 1311, 1313, 1316 and 1317 use skill1, and 1312, 1314 and 1315 use
                // skill2.
                EffectCallFunc.Add (1311, CreateEffect_1311);
                EffectCallFunc.Add (1312, CreateEffect_1312);
                EffectCallFunc.Add (1313, CreateEffect_1311);
                EffectCallFunc.Add (1314, CreateEffect_1312);
                EffectCallFunc.Add (1315, CreateEffect_1312);
                EffectCallFunc.Add (1316, CreateEffect_1311);
                EffectCallFunc.Add (1317, CreateEffect_1311);

                // Mon73 block: only 1321 uses skill1, and the six keys 1322 to 1327 all resolve to
                // the skill2 path.
                EffectCallFunc.Add (1321, CreateEffect_1321);
                EffectCallFunc.Add (1322, CreateEffect_1322);
                EffectCallFunc.Add (1323, CreateEffect_1322);
                EffectCallFunc.Add (1324, CreateEffect_1322);
                EffectCallFunc.Add (1325, CreateEffect_1322);
                EffectCallFunc.Add (1326, CreateEffect_1322);
                EffectCallFunc.Add (1327, CreateEffect_1322);

                // Mon79 block: 1331 and 1333 to 1336 use skill1, 1332 and 1337 use the skill2
                // attack, and 101332 returns the skill2 dash.
                EffectCallFunc.Add (1331, CreateEffect_1331);
                EffectCallFunc.Add (1332, CreateEffect_1332);
                EffectCallFunc.Add (1333, CreateEffect_1331);
                EffectCallFunc.Add (1334, CreateEffect_1331);
                EffectCallFunc.Add (1335, CreateEffect_1331);
                EffectCallFunc.Add (1336, CreateEffect_1331);
                EffectCallFunc.Add (1337, CreateEffect_1332);
                EffectCallFunc.Add (101332, CreateEffect_101332);

                // Mon85 block: 1341, 1343 to 1345 and 1347 use skill1, and 1342 and 1346 use
                // skill2.
                EffectCallFunc.Add (1341, CreateEffect_1341);
                EffectCallFunc.Add (1342, CreateEffect_1342);
                EffectCallFunc.Add (1343, CreateEffect_1341);
                EffectCallFunc.Add (1344, CreateEffect_1341);
                EffectCallFunc.Add (1345, CreateEffect_1341);
                EffectCallFunc.Add (1346, CreateEffect_1342);
                EffectCallFunc.Add (1347, CreateEffect_1341);

                // Mon91 block: 1351 and 1354 to 1356 use skill1, and 1352, 1353 and 1357 use
                // skill2.
                EffectCallFunc.Add (1351, CreateEffect_1351);
                EffectCallFunc.Add (1352, CreateEffect_1352);
                EffectCallFunc.Add (1353, CreateEffect_1352);
                EffectCallFunc.Add (1354, CreateEffect_1351);
                EffectCallFunc.Add (1355, CreateEffect_1351);
                EffectCallFunc.Add (1356, CreateEffect_1351);
                EffectCallFunc.Add (1357, CreateEffect_1352);

                // Mon97 block: only 1361 and 1365 use skill1, and the other five keys use skill2.
                EffectCallFunc.Add (1361, CreateEffect_1361);
                EffectCallFunc.Add (1362, CreateEffect_1362);
                EffectCallFunc.Add (1363, CreateEffect_1362);
                EffectCallFunc.Add (1364, CreateEffect_1362);
                EffectCallFunc.Add (1365, CreateEffect_1361);
                EffectCallFunc.Add (1366, CreateEffect_1362);
                EffectCallFunc.Add (1367, CreateEffect_1362);

                // Mon103 block: 1371 and 1374 to 1377 use skill1, and 1372 and 1373 use skill2.
                EffectCallFunc.Add (1371, CreateEffect_1371);
                EffectCallFunc.Add (1372, CreateEffect_1372);
                EffectCallFunc.Add (1373, CreateEffect_1372);
                EffectCallFunc.Add (1374, CreateEffect_1371);
                EffectCallFunc.Add (1375, CreateEffect_1371);
                EffectCallFunc.Add (1376, CreateEffect_1371);
                EffectCallFunc.Add (1377, CreateEffect_1371);

                // These three keys each have their own builder, unlike the blocks above.
                // CreateEffect_1382 and CreateEffect_1383 nonetheless return the same Mon4
                // wildboar skill2 path.
                EffectCallFunc.Add (1381, CreateEffect_1381);
                EffectCallFunc.Add (1382, CreateEffect_1382);
                EffectCallFunc.Add (1383, CreateEffect_1383);

                // Chimera keys: 1391 to 1395 return attack1 to attack5, and 101394 to 101396
                // return the attack4 small circle prefabs first, second and third. Each key has a
                // builder of its own.
                EffectCallFunc.Add (1391, CreateEffect_1391);
                EffectCallFunc.Add (1392, CreateEffect_1392);
                EffectCallFunc.Add (1393, CreateEffect_1393);
                EffectCallFunc.Add (1394, CreateEffect_1394);
                EffectCallFunc.Add (1395, CreateEffect_1395);
                EffectCallFunc.Add (101394, CreateEffect_101394);
                EffectCallFunc.Add (101395, CreateEffect_101395);
                EffectCallFunc.Add (101396, CreateEffect_101396);

                // RockHound keys: 1396 to 1399 return attackSkill1 to 4. Keys 61396 to 61406
                // return its death, walk 1 to 4, backwalk 1 to 4, down and wake prefabs.
                EffectCallFunc.Add (1396, CreateEffect_1396);
                EffectCallFunc.Add (1397, CreateEffect_1397);
                EffectCallFunc.Add (1398, CreateEffect_1398);
                EffectCallFunc.Add (1399, CreateEffect_1399);
                EffectCallFunc.Add (61396, CreateEffect_61396);
                EffectCallFunc.Add (61397, CreateEffect_61397);
                EffectCallFunc.Add (61398, CreateEffect_61398);
                EffectCallFunc.Add (61399, CreateEffect_61399);
                EffectCallFunc.Add (61400, CreateEffect_61400);
                EffectCallFunc.Add (61401, CreateEffect_61401);
                EffectCallFunc.Add (61402, CreateEffect_61402);
                EffectCallFunc.Add (61403, CreateEffect_61403);
                EffectCallFunc.Add (61404, CreateEffect_61404);
                EffectCallFunc.Add (61405, CreateEffect_61405);
                EffectCallFunc.Add (61406, CreateEffect_61406);

                // Drakhan keys: 1400 to 1404 return attackSkill1 to 5, and 61410 to 61412 return
                // its stop, down and death prefabs.
                EffectCallFunc.Add (1400, CreateEffect_1400);
                EffectCallFunc.Add (1401, CreateEffect_1401);
                EffectCallFunc.Add (1402, CreateEffect_1402);
                EffectCallFunc.Add (1403, CreateEffect_1403);
                EffectCallFunc.Add (1404, CreateEffect_1404);
                EffectCallFunc.Add (61410, CreateEffect_61410);
                EffectCallFunc.Add (61411, CreateEffect_61411);
                EffectCallFunc.Add (61412, CreateEffect_61412);

                // Merman block: 1411 and 1413 to 1416 use skill1, and 1412 and 1417 use skill2.
                EffectCallFunc.Add (1411, CreateEffect_1411);
                EffectCallFunc.Add (1412, CreateEffect_1412);
                EffectCallFunc.Add (1413, CreateEffect_1411);
                EffectCallFunc.Add (1414, CreateEffect_1411);
                EffectCallFunc.Add (1415, CreateEffect_1411);
                EffectCallFunc.Add (1416, CreateEffect_1411);
                EffectCallFunc.Add (1417, CreateEffect_1412);

                // Eagle block: 1421, 1424 and 1427 use skill1, and 1422, 1423, 1425 and 1426 use
                // skill2.
                EffectCallFunc.Add (1421, CreateEffect_1421);
                EffectCallFunc.Add (1422, CreateEffect_1422);
                EffectCallFunc.Add (1423, CreateEffect_1422);
                EffectCallFunc.Add (1424, CreateEffect_1421);
                EffectCallFunc.Add (1425, CreateEffect_1422);
                EffectCallFunc.Add (1426, CreateEffect_1422);
                EffectCallFunc.Add (1427, CreateEffect_1421);

                // Golem block: 1431, 1434, 1436 and 1437 use skill1, and 1432, 1433 and 1435 use
                // skill2.
                EffectCallFunc.Add (1431, CreateEffect_1431);
                EffectCallFunc.Add (1432, CreateEffect_1432);
                EffectCallFunc.Add (1433, CreateEffect_1432);
                EffectCallFunc.Add (1434, CreateEffect_1431);
                EffectCallFunc.Add (1435, CreateEffect_1432);
                EffectCallFunc.Add (1436, CreateEffect_1431);
                EffectCallFunc.Add (1437, CreateEffect_1431);

                // IceFairy block alternates: the odd keys 1441, 1443, 1445 and 1447 use skill1,
                // and the even keys 1442, 1444 and 1446 use skill2.
                EffectCallFunc.Add (1441, CreateEffect_1441);
                EffectCallFunc.Add (1442, CreateEffect_1442);
                EffectCallFunc.Add (1443, CreateEffect_1441);
                EffectCallFunc.Add (1444, CreateEffect_1442);
                EffectCallFunc.Add (1445, CreateEffect_1441);
                EffectCallFunc.Add (1446, CreateEffect_1442);
                EffectCallFunc.Add (1447, CreateEffect_1441);

                // Bear block: 1451, 1453 and 1457 use skill1, 1452 and 1454 to 1456 use skill2,
                // and 101452 returns the skill2 dash.
                EffectCallFunc.Add (1451, CreateEffect_1451);
                EffectCallFunc.Add (1452, CreateEffect_1452);
                EffectCallFunc.Add (1453, CreateEffect_1451);
                EffectCallFunc.Add (1454, CreateEffect_1452);
                EffectCallFunc.Add (1455, CreateEffect_1452);
                EffectCallFunc.Add (1456, CreateEffect_1452);
                EffectCallFunc.Add (1457, CreateEffect_1451);
                EffectCallFunc.Add (101452, CreateEffect_101452);

                // Robot block, registered before the 1461 keys with no effect on lookup: 1471,
                // 1473, 1474 and 1476 use skill1, and 1472, 1475 and 1477 use skill2.
                EffectCallFunc.Add (1471, CreateEffect_1471);
                EffectCallFunc.Add (1472, CreateEffect_1472);
                EffectCallFunc.Add (1473, CreateEffect_1471);
                EffectCallFunc.Add (1474, CreateEffect_1471);
                EffectCallFunc.Add (1475, CreateEffect_1472);
                EffectCallFunc.Add (1476, CreateEffect_1471);
                EffectCallFunc.Add (1477, CreateEffect_1472);

                // Keys 1461 and 1462 return Boss164_Blon prefabs and 101462 returns its skill2 end
                // prefab. Keys 1463 to 1468 return Boss163_Blok prefabs, and 61470 returns the
                // Blok knockdown prefab; each of these keys has its own builder.
                EffectCallFunc.Add (1461, CreateEffect_1461);
                EffectCallFunc.Add (1462, CreateEffect_1462);
                EffectCallFunc.Add (1463, CreateEffect_1463);
                EffectCallFunc.Add (1464, CreateEffect_1464);
                EffectCallFunc.Add (1465, CreateEffect_1465);
                EffectCallFunc.Add (1466, CreateEffect_1466);
                EffectCallFunc.Add (1467, CreateEffect_1467);
                EffectCallFunc.Add (1468, CreateEffect_1468);
                EffectCallFunc.Add (101462, CreateEffect_101462);
                EffectCallFunc.Add (61470, CreateEffect_61470);


                // Card skill keys run from 20101 to 20346 in runs of six (the 1 to 6 of each ten),
                // and no keys sit between 20276 and 20321. All of them go to CardSkill_CTN, which
                // builds its path from the key. Unlike the other shared builders, it therefore
                // gives each key a different result.
                EffectCallFunc.Add (20101, CardSkill_CTN);
                EffectCallFunc.Add (20102, CardSkill_CTN);
                EffectCallFunc.Add (20103, CardSkill_CTN);
                EffectCallFunc.Add (20104, CardSkill_CTN);
                EffectCallFunc.Add (20105, CardSkill_CTN);
                EffectCallFunc.Add (20106, CardSkill_CTN);
                EffectCallFunc.Add (20111, CardSkill_CTN);
                EffectCallFunc.Add (20112, CardSkill_CTN);
                EffectCallFunc.Add (20113, CardSkill_CTN);
                EffectCallFunc.Add (20114, CardSkill_CTN);
                EffectCallFunc.Add (20115, CardSkill_CTN);
                EffectCallFunc.Add (20116, CardSkill_CTN);
                EffectCallFunc.Add (20121, CardSkill_CTN);
                EffectCallFunc.Add (20122, CardSkill_CTN);
                EffectCallFunc.Add (20123, CardSkill_CTN);
                EffectCallFunc.Add (20124, CardSkill_CTN);
                EffectCallFunc.Add (20125, CardSkill_CTN);
                EffectCallFunc.Add (20126, CardSkill_CTN);
                EffectCallFunc.Add (20131, CardSkill_CTN);
                EffectCallFunc.Add (20132, CardSkill_CTN);
                EffectCallFunc.Add (20133, CardSkill_CTN);
                EffectCallFunc.Add (20134, CardSkill_CTN);
                EffectCallFunc.Add (20135, CardSkill_CTN);
                EffectCallFunc.Add (20136, CardSkill_CTN);
                EffectCallFunc.Add (20141, CardSkill_CTN);
                EffectCallFunc.Add (20142, CardSkill_CTN);
                EffectCallFunc.Add (20143, CardSkill_CTN);
                EffectCallFunc.Add (20144, CardSkill_CTN);
                EffectCallFunc.Add (20145, CardSkill_CTN);
                EffectCallFunc.Add (20146, CardSkill_CTN);
                EffectCallFunc.Add (20151, CardSkill_CTN);
                EffectCallFunc.Add (20152, CardSkill_CTN);
                EffectCallFunc.Add (20153, CardSkill_CTN);
                EffectCallFunc.Add (20154, CardSkill_CTN);
                EffectCallFunc.Add (20155, CardSkill_CTN);
                EffectCallFunc.Add (20156, CardSkill_CTN);
                EffectCallFunc.Add (20161, CardSkill_CTN);
                EffectCallFunc.Add (20162, CardSkill_CTN);
                EffectCallFunc.Add (20163, CardSkill_CTN);
                EffectCallFunc.Add (20164, CardSkill_CTN);
                EffectCallFunc.Add (20165, CardSkill_CTN);
                EffectCallFunc.Add (20166, CardSkill_CTN);
                EffectCallFunc.Add (20171, CardSkill_CTN);
                EffectCallFunc.Add (20172, CardSkill_CTN);
                EffectCallFunc.Add (20173, CardSkill_CTN);
                EffectCallFunc.Add (20174, CardSkill_CTN);
                EffectCallFunc.Add (20175, CardSkill_CTN);
                EffectCallFunc.Add (20176, CardSkill_CTN);
                EffectCallFunc.Add (20181, CardSkill_CTN);
                EffectCallFunc.Add (20182, CardSkill_CTN);
                EffectCallFunc.Add (20183, CardSkill_CTN);
                EffectCallFunc.Add (20184, CardSkill_CTN);
                EffectCallFunc.Add (20185, CardSkill_CTN);
                EffectCallFunc.Add (20186, CardSkill_CTN);
                EffectCallFunc.Add (20191, CardSkill_CTN);
                EffectCallFunc.Add (20192, CardSkill_CTN);
                EffectCallFunc.Add (20193, CardSkill_CTN);
                EffectCallFunc.Add (20194, CardSkill_CTN);
                EffectCallFunc.Add (20195, CardSkill_CTN);
                EffectCallFunc.Add (20196, CardSkill_CTN);
                EffectCallFunc.Add (20201, CardSkill_CTN);
                EffectCallFunc.Add (20202, CardSkill_CTN);
                EffectCallFunc.Add (20203, CardSkill_CTN);
                EffectCallFunc.Add (20204, CardSkill_CTN);
                EffectCallFunc.Add (20205, CardSkill_CTN);
                EffectCallFunc.Add (20206, CardSkill_CTN);
                EffectCallFunc.Add (20211, CardSkill_CTN);
                EffectCallFunc.Add (20212, CardSkill_CTN);
                EffectCallFunc.Add (20213, CardSkill_CTN);
                EffectCallFunc.Add (20214, CardSkill_CTN);
                EffectCallFunc.Add (20215, CardSkill_CTN);
                EffectCallFunc.Add (20216, CardSkill_CTN);
                EffectCallFunc.Add (20221, CardSkill_CTN);
                EffectCallFunc.Add (20222, CardSkill_CTN);
                EffectCallFunc.Add (20223, CardSkill_CTN);
                EffectCallFunc.Add (20224, CardSkill_CTN);
                EffectCallFunc.Add (20225, CardSkill_CTN);
                EffectCallFunc.Add (20226, CardSkill_CTN);
                EffectCallFunc.Add (20231, CardSkill_CTN);
                EffectCallFunc.Add (20232, CardSkill_CTN);
                EffectCallFunc.Add (20233, CardSkill_CTN);
                EffectCallFunc.Add (20234, CardSkill_CTN);
                EffectCallFunc.Add (20235, CardSkill_CTN);
                EffectCallFunc.Add (20236, CardSkill_CTN);
                EffectCallFunc.Add (20241, CardSkill_CTN);
                EffectCallFunc.Add (20242, CardSkill_CTN);
                EffectCallFunc.Add (20243, CardSkill_CTN);
                EffectCallFunc.Add (20244, CardSkill_CTN);
                EffectCallFunc.Add (20245, CardSkill_CTN);
                EffectCallFunc.Add (20246, CardSkill_CTN);
                EffectCallFunc.Add (20251, CardSkill_CTN);
                EffectCallFunc.Add (20252, CardSkill_CTN);
                EffectCallFunc.Add (20253, CardSkill_CTN);
                EffectCallFunc.Add (20254, CardSkill_CTN);
                EffectCallFunc.Add (20255, CardSkill_CTN);
                EffectCallFunc.Add (20256, CardSkill_CTN);
                EffectCallFunc.Add (20261, CardSkill_CTN);
                EffectCallFunc.Add (20262, CardSkill_CTN);
                EffectCallFunc.Add (20263, CardSkill_CTN);
                EffectCallFunc.Add (20264, CardSkill_CTN);
                EffectCallFunc.Add (20265, CardSkill_CTN);
                EffectCallFunc.Add (20266, CardSkill_CTN);
                EffectCallFunc.Add (20271, CardSkill_CTN);
                EffectCallFunc.Add (20272, CardSkill_CTN);
                EffectCallFunc.Add (20273, CardSkill_CTN);
                EffectCallFunc.Add (20274, CardSkill_CTN);
                EffectCallFunc.Add (20275, CardSkill_CTN);
                EffectCallFunc.Add (20276, CardSkill_CTN);
                EffectCallFunc.Add (20321, CardSkill_CTN);
                EffectCallFunc.Add (20322, CardSkill_CTN);
                EffectCallFunc.Add (20323, CardSkill_CTN);
                EffectCallFunc.Add (20324, CardSkill_CTN);
                EffectCallFunc.Add (20325, CardSkill_CTN);
                EffectCallFunc.Add (20326, CardSkill_CTN);
                EffectCallFunc.Add (20331, CardSkill_CTN);
                EffectCallFunc.Add (20332, CardSkill_CTN);
                EffectCallFunc.Add (20333, CardSkill_CTN);
                EffectCallFunc.Add (20334, CardSkill_CTN);
                EffectCallFunc.Add (20335, CardSkill_CTN);
                EffectCallFunc.Add (20336, CardSkill_CTN);
                EffectCallFunc.Add (20341, CardSkill_CTN);
                EffectCallFunc.Add (20342, CardSkill_CTN);
                EffectCallFunc.Add (20343, CardSkill_CTN);
                EffectCallFunc.Add (20344, CardSkill_CTN);
                EffectCallFunc.Add (20345, CardSkill_CTN);
                EffectCallFunc.Add (20346, CardSkill_CTN);
        }

        /// <summary>
        /// The only builder that uses its argument. It passes the key to
        /// CardData.GetSkillIDtoCardID and appends the result to PrefabSkill/Card/MonsterCard. The
        /// prefab loaded and cached for a card key therefore depends on what that lookup returns
        /// for it.
        /// </summary>
        static string CardSkill_CTN (int nKey)
        {
                // String concatenation turns the lookup result into text. If the lookup gave 12
                // for key 20101, the path would be PrefabSkill/Card/MonsterCard12.
                return "PrefabSkill/Card/MonsterCard" + CardData.GetSkillIDtoCardID (nKey);
        }

        /// <summary>
        /// From here on, each builder ignores nKey and returns one constant path. That path is what
        /// AssetManager.Load receives, and StockEffectAsync also uses its last segment as the asset
        /// name inside the bundle.
        /// </summary>
        static string CreateEffect_1 (int nKey)
        {
                return "PrefabSkill/Character/Eff_cha1_attack_1";
        }
        
        static string CreateEffect_2 (int nKey)
        {
                return "PrefabSkill/Character/Eff_cha1_attack_2";      
        }
        
        static string CreateEffect_3 (int nKey)
        {
                return "PrefabSkill/Character/Eff_cha1_attack_3";     
        }
        static string CreateEffect_4 (int nKey)
        {
                return "PrefabSkill/Character/Eff_cha1_attack_4";      
        }
        static string CreateEffect_5 (int nKey)
        {
                return "PrefabSkill/Character/Eff_cha1_attack_5";       
        }
        static string CreateEffect_6 (int nKey)
        {
                return  "PrefabSkill/Character/Eff_cha1_attack_6";      
        }
        static string CreateEffect_7 (int nKey)
        {
                return "PrefabSkill/Character/Eff_cha1_jumpattack";      
        }
        static string CreateEffect_11 (int nKey)
        {
                return  "PrefabSkill/Character/Eff_cha1_skill1_bladespirit";    
        }
        static string CreateEffect_21 (int nKey)
        {
                return "PrefabSkill/Character/Eff_cha1_skill2_sting_0";    
        }
        /// <summary>
        /// These three return the numbered follow-ups of the sting prefab. Changing a suffix here
        /// affects only key 10013, 10014 or 10015, since each has its own builder.
        /// </summary>
        static string CreateEffect_10013 (int nKey)
        {
                return "PrefabSkill/Character/Eff_cha1_skill2_sting_1";    
        }
        static string CreateEffect_10014 (int nKey)
        {
                return "PrefabSkill/Character/Eff_cha1_skill2_sting_2";    
        }
        static string CreateEffect_10015 (int nKey)
        {
                return "PrefabSkill/Character/Eff_cha1_skill2_sting_3";    
        }
        static string CreateEffect_31 (int nKey)
        {
                return  "PrefabSkill/Character/Eff_cha1_skill3_0";     
        }
        static string CreateEffect_10022 (int nKey)
        {
                return  "PrefabSkill/Character/Eff_cha1_skill3_1";     
        }
        static string CreateEffect_10023 (int nKey)
        {
                return  "PrefabSkill/Character/Eff_cha1_skill3_2";     
        }
        static string CreateEffect_10024 (int nKey)
        {
                return  "PrefabSkill/Character/Eff_cha1_skill3_3";     
        }
        static string CreateEffect_41 (int nKey)
        {
                return "PrefabSkill/Character/Eff_cha1_defence";     
        }
        static string CreateEffect_42 (int nKey)
        {
                return  "PrefabSkill/Character/Eff_cha1_Perfect_avoid";     
        }
        static string CreateEffect_51 (int nKey)
        {
                return  "PrefabSkill/Character/Eff_cha1_counterbuff_0";     
        }
        static string CreateEffect_10028 (int nKey)
        {
                return  "PrefabSkill/Character/Eff_cha1_counterbuff_1";     
        }
        static string CreateEffect_10029 (int nKey)
        {
                return  "PrefabSkill/Character/Eff_cha1_counterbuff_2";     
        }
        static string CreateEffect_10030 (int nKey)
        {
                return  "PrefabSkill/Character/Eff_cha1_counterbuff_3";   
        }
        static string CreateEffect_61 (int nKey)
        {
                return  "PrefabSkill/Character/Eff_cha1_counterattack_0";     
        }
        static string CreateEffect_10031 (int nKey)
        {
                return  "PrefabSkill/Character/Eff_cha1_counterattack_1";     
        }
        static string CreateEffect_10032 (int nKey)
        {
                return  "PrefabSkill/Character/Eff_cha1_counterattack_2";     
        }
        static string CreateEffect_10033 (int nKey)
        {
                return  "PrefabSkill/Character/Eff_cha1_counterattack_3";     
        }
        static string CreateEffect_71 (int nKey)
        {
                return  "PrefabSkill/Character/Eff_cha1_skill4_effect";      
        }
        /// <summary>
        /// This path has no cha1 prefix but sits in the same Character folder as the cha1 prefabs.
        /// </summary>
        static string CreateEffect_72 (int nKey)
        {
                return  "PrefabSkill/Character/Eff_skill4_start";     
        }
        static string CreateEffect_73 (int nKey)
        {
                return  "PrefabSkill/Character/Sword_cutin";     
        }
        static string CreateEffect_100011 (int nKey)
        {
                return "PrefabSkill/Character/Eff_cha1_skill1_trail";     
        }
        static string CreateEffect_100021 (int nKey)
        {
                return "PrefabSkill/Character/Eff_cha1_skill2_trail";      
        }
        static string CreateEffect_100042 (int nKey)
        {
                return "PrefabSkill/Character/Eff_cha1_avoid_text"; 
        }
        static string CreateEffect_100061 (int nKey)
        {
                return "PrefabSkill/Character/Eff_cha1_counterattack_dash";   
        }
        static string CreateEffect_100073 (int nKey)
        {
                return "PrefabSkill/Character/Eff_cha1_skill4_flash";   
        }

        /// <summary>
        /// Hit prefabs kept in the Character folder. The damage prefabs with similar names under
        /// EffectGen are returned by the 50000 and 50001 builders instead.
        /// </summary>
        static string CreateEffect_50002 (int nKey)
        {
                return "PrefabSkill/Character/Eff_gen_hit_normal_1";   
        }

        static string CreateEffect_50003 (int nKey)
        {
                return "PrefabSkill/Character/Eff_gen_hit_critical_2";   
        }
        static string CreateEffect_50004 (int nKey)
        {
                return "PrefabSkill/Character/Eff_gen_hit_jump_3";   
        }

        static string CreateEffect_50005 (int nKey)
        {
                return "PrefabSkill/Character/Eff_cha1_skill1_hit";   
        }
        static string CreateEffect_101 (int nKey)
        {
                return  "PrefabSkill/Character/Eff_cha2_attack_1";   
        }
        static string CreateEffect_102 (int nKey)
        {
                return  "PrefabSkill/Character/Eff_cha2_attack_2";    
        }
        static string CreateEffect_103 (int nKey)
        {
                return  "PrefabSkill/Character/Eff_cha2_attack_3";     
        }
        static string CreateEffect_104 (int nKey)
        {
                return  "PrefabSkill/Character/Eff_cha2_attack_4";     
        }
        static string CreateEffect_105 (int nKey)
        {
                return  "PrefabSkill/Character/Eff_cha2_attack_5";     
        }
        static string CreateEffect_100105 (int nKey)
        {
                return  "PrefabSkill/Character/Eff_cha2_attack_5_shot";     
        }
        
        
        static string CreateEffect_106 (int nKey)
        {
                return  "PrefabSkill/Character/Eff_cha2_attack_6";     
        }
        static string CreateEffect_107 (int nKey)
        {
                return  "PrefabSkill/Character/Eff_cha2_jumpattack";       
        }
        static string CreateEffect_100107 (int nKey)
        {
                return "PrefabSkill/Character/Eff_cha2_jumpattack_shot";       
        }
        static string CreateEffect_111 (int nKey)
        {
                return "PrefabSkill/Character/Eff_cha2_skill1";       
        }
        static string CreateEffect_100111 (int nKey)
        {
                return "PrefabSkill/Character/Eff_cha2_skill1_shot";       
        }
        static string CreateEffect_10107 (int nKey)
        {
                return  "PrefabSkill/Character/Eff_cha2_skill1_1";      
        }
        static string CreateEffect_10108 (int nKey)
        {
                return  "PrefabSkill/Character/Eff_cha2_skill1_2";       
        }
        static string CreateEffect_10109 (int nKey)
        {
                return  "PrefabSkill/Character/Eff_cha2_skill1_3";       
        }
        static string CreateEffect_121 (int nKey)
        {
                return  "PrefabSkill/Character/Eff_cha2_skill2_attack_0";      
        }
        static string CreateEffect_10113 (int nKey)
        {
                return  "PrefabSkill/Character/Eff_cha2_skill2_attack_1";       
        }
        static string CreateEffect_10114 (int nKey)
        {
                return  "PrefabSkill/Character/Eff_cha2_skill2_attack_2";       
        }
        static string CreateEffect_10115 (int nKey)
        {
                return  "PrefabSkill/Character/Eff_cha2_skill2_attack_3";       
        }
        static string CreateEffect_131 (int nKey)
        {
                return  "PrefabSkill/Character/Eff_cha2_skill3_quickshot_0";       
        }
        static string CreateEffect_10122 (int nKey)
        {
                return  "PrefabSkill/Character/Eff_cha2_skill3_quickshot_1";       
        }
        static string CreateEffect_10123 (int nKey)
        {
                return  "PrefabSkill/Character/Eff_cha2_skill3_quickshot_2";       
        }
        static string CreateEffect_10124 (int nKey)
        {
                return  "PrefabSkill/Character/Eff_cha2_skill3_quickshot_3";       
        }
        /// <summary>
        /// Returns dodge_2 for key 141, while the builder for 100141 returns dodge_1; swapping the
        /// strings would swap which prefab each key loads.
        /// </summary>
        static string CreateEffect_141 (int nKey)
        {
                return   "PrefabSkill/Character/Eff_cha2_dodge_2";       
        }
        static string CreateEffect_100141 (int nKey)
        {
                return   "PrefabSkill/Character/Eff_cha2_dodge_1";       
        }
        static string CreateEffect_142 (int nKey)
        {
                return   "PrefabSkill/Character/Eff_cha2_Perfect_avoid";       
        }
        static string CreateEffect_100142 (int nKey)
        {
                return   "PrefabSkill/Character/Eff_cha2_avoid_text";       
        }
        static string CreateEffect_151 (int nKey)
        {
                return   "PrefabSkill/Character/Eff_cha2_counterbuff_0";       
        }
        static string CreateEffect_10128 (int nKey)
        {
                return   "PrefabSkill/Character/Eff_cha2_counterbuff_1";       
        }
        static string CreateEffect_10129 (int nKey)
        {
                return   "PrefabSkill/Character/Eff_cha2_counterbuff_2";       
        }
        static string CreateEffect_10130 (int nKey)
        {
                return   "PrefabSkill/Character/Eff_cha2_counterbuff_3";       
        }
        static string CreateEffect_161 (int nKey)
        {
                return   "PrefabSkill/Character/Eff_cha2_counterattack_0";       
        }
        static string CreateEffect_10131 (int nKey)
        {
                return   "PrefabSkill/Character/Eff_cha2_counterattack_1";       
        }
        static string CreateEffect_10132 (int nKey)
        {
                return   "PrefabSkill/Character/Eff_cha2_counterattack_2";       
        }
        static string CreateEffect_10133 (int nKey)
        {
                return   "PrefabSkill/Character/Eff_cha2_counterattack_3";       
        }
        static string CreateEffect_100161 (int nKey)
        {
                return   "PrefabSkill/Character/Eff_cha2_counterattack_shadow";
               
        }
        static string CreateEffect_171 (int nKey)
        {
                return   "PrefabSkill/Character/Eff_cha2_skill4_effect";       
        }
        static string CreateEffect_173 (int nKey)
        {
                return  "PrefabSkill/Character/Archer_cutin";       
        }
        static string CreateEffect_50010 (int nKey)
        {
                return  "PrefabSkill/Character/Eff_gen_hit_normal_cha2";       
        }
         static string CreateEffect_50011 (int nKey)
        {
                return  "PrefabSkill/Character/Eff_gen_hit_critical_cha2";       
        }

        static string CreateEffect_201 (int nKey)
        {
                return   "PrefabSkill/Character/Eff_cha3_attack_1";       
        }
        static string CreateEffect_202 (int nKey)
        {
                return   "PrefabSkill/Character/Eff_cha3_attack_2";       
        }
        static string CreateEffect_203 (int nKey)
        {
                return   "PrefabSkill/Character/Eff_cha3_attack_3";       
        }
        static string CreateEffect_204 (int nKey)
        {
                return   "PrefabSkill/Character/Eff_cha3_attack_4";       
        }
        static string CreateEffect_205 (int nKey)
        {
                return   "PrefabSkill/Character/Eff_cha3_attack_5";       
        }
        static string CreateEffect_206 (int nKey)
        {
                return   "PrefabSkill/Character/Eff_cha3_attack_6";       
        }
        static string CreateEffect_207 (int nKey)
        {
                return   "PrefabSkill/Character/Eff_cha3_jumpattack";       
        }
        static string CreateEffect_211 (int nKey)
        {
                return   "PrefabSkill/Character/Eff_cha3_skill1_0";       
        }
        static string CreateEffect_10207 (int nKey)
        {
                return   "PrefabSkill/Character/Eff_cha3_skill1_1";       
        }
        static string CreateEffect_10208 (int nKey)
        {
                return   "PrefabSkill/Character/Eff_cha3_skill1_2";       
        }
        static string CreateEffect_10209 (int nKey)
        {
                return   "PrefabSkill/Character/Eff_cha3_skill1_3";       
        }
        static string CreateEffect_221 (int nKey)
        {
                return   "PrefabSkill/Character/Eff_cha3_skill2_0";       
        }
        static string CreateEffect_10213 (int nKey)
        {
                return   "PrefabSkill/Character/Eff_cha3_skill2_1";       
        }
        static string CreateEffect_10214 (int nKey)
        {
                return   "PrefabSkill/Character/Eff_cha3_skill2_2";       
        }
        static string CreateEffect_10215 (int nKey)
        {
                return   "PrefabSkill/Character/Eff_cha3_skill2_3";       
        }
        static string CreateEffect_231 (int nKey)
        {
                return   "PrefabSkill/Character/Eff_cha3_skill3_0";       
        }
        static string CreateEffect_10225 (int nKey)
        {
                return   "PrefabSkill/Character/Eff_cha3_skill3_1";       
        }
        static string CreateEffect_10226 (int nKey)
        {
                return   "PrefabSkill/Character/Eff_cha3_skill3_2";       
        }
        static string CreateEffect_10227 (int nKey)
        {
                return   "PrefabSkill/Character/Eff_cha3_skill3_3";       
        }
        static string CreateEffect_241 (int nKey)
        {
                return   "PrefabSkill/Character/Eff_cha3_dodge";       
        }
        /// <summary>
        /// Returns a cha2 path for key 242. Changing this string affects only key 242, because the
        /// builder for 142 returns the same path on its own.
        /// </summary>
        static string CreateEffect_242 (int nKey)
        {
                return   "PrefabSkill/Character/Eff_cha2_Perfect_avoid";       
        }
        static string CreateEffect_100242 (int nKey)
        {
                return   "PrefabSkill/Character/Eff_cha2_avoid_text";       
        }
        static string CreateEffect_251 (int nKey)
        {
                return   "PrefabSkill/Character/Eff_cha3_counterbuff_0";       
        }
        static string CreateEffect_10228 (int nKey)
        {
                return   "PrefabSkill/Character/Eff_cha3_counterbuff_1";       
        }
        static string CreateEffect_10229 (int nKey)
        {
                return   "PrefabSkill/Character/Eff_cha3_counterbuff_2";       
        }
        static string CreateEffect_10230 (int nKey)
        {
                return   "PrefabSkill/Character/Eff_cha3_counterbuff_3";       
        }
        static string CreateEffect_261 (int nKey)
        {
                return   "PrefabSkill/Character/Eff_cha3_counterattack_0";       
        }
        static string CreateEffect_10231 (int nKey)
        {
                return   "PrefabSkill/Character/Eff_cha3_counterattack_1";       
        }
        static string CreateEffect_10232 (int nKey)
        {
                return   "PrefabSkill/Character/Eff_cha3_counterattack_2";       
        }
        static string CreateEffect_10233 (int nKey)
        {
                return   "PrefabSkill/Character/Eff_cha3_counterattack_3";       
        }
        static string CreateEffect_271 (int nKey)
        {
                return   "PrefabSkill/Character/Eff_cha3_skill4";       
        }
        static string CreateEffect_273 (int nKey)
        {
                return  "PrefabSkill/Character/Thief_cutin";       
        }
        /// <summary>
        /// Skill start prefab, registered under 50006 in the character section of Init.
        /// </summary>
        static string CreateEffect_50006 (int nKey)
        {
                return "PrefabSkill/Character/Eff_skillstart";       
        }


        /// <summary>
        /// General effects start here, with paths under PrefabSkill/EffectGen unless noted
        /// otherwise.
        /// </summary>
        static string CreateEffect_1001 (int nKey)
        {
                return "PrefabSkill/EffectGen/Eff_gen_revival";       
        }
        static string CreateEffect_30001 (int nKey)
        {
                return "PrefabSkill/EffectGen/Eff_gen_Buffeffect_1";       
        }
        static string CreateEffect_30002 (int nKey)
        {
                return "PrefabSkill/EffectGen/Eff_gen_Buffeffect_2";       
        }
        static string CreateEffect_30003 (int nKey)
        {
                return "PrefabSkill/EffectGen/Eff_gen_Buffeffect_3";       
        }
        static string CreateEffect_30004 (int nKey)
        {
                return "PrefabSkill/EffectGen/Eff_gen_Buffeffect_4";       
        }
        static string CreateEffect_30011 (int nKey)
        {
                return "PrefabSkill/EffectGen/Eff_gen_Buffeffect_11";       
        }
        static string CreateEffect_30012 (int nKey)
        {
                return "PrefabSkill/EffectGen/Eff_gen_Buffeffect_12";       
        }
        static string CreateEffect_30013 (int nKey)
        {
                return "PrefabSkill/EffectGen/Eff_gen_Buffeffect_13";       
        }
        static string CreateEffect_30031 (int nKey)
        {
                return "PrefabSkill/EffectGen/Eff_gen_Buffeffect_icon_1";       
        }
        static string CreateEffect_30032 (int nKey)
        {
                return "PrefabSkill/EffectGen/Eff_gen_Buffeffect_icon_2";       
        }
        static string CreateEffect_30033 (int nKey)
        {
                return "PrefabSkill/EffectGen/Eff_gen_Buffeffect_icon_3";       
        }
        static string CreateEffect_30034 (int nKey)
        {
                return "PrefabSkill/EffectGen/Eff_gen_Buffeffect_icon_4";       
        }
        static string CreateEffect_30090 (int nKey)
        {
                return "PrefabSkill/EffectGen/Eff_gen_superarmour_start";       
        }
        static string CreateEffect_30091 (int nKey)
        {
                return "PrefabSkill/EffectGen/Eff_gen_superarmour_loop";       
        }
        static string CreateEffect_30101 (int nKey)
        {
                return "PrefabSkill/EffectGen/Eff_gen_condition_poison";       
        }
        static string CreateEffect_30201 (int nKey)
        {
                return "PrefabSkill/EffectGen/Eff_gen_condition_burn_1";       
        }
        static string CreateEffect_30202 (int nKey)
        {
                return "PrefabSkill/EffectGen/Eff_gen_condition_burn_2";       
        }
        static string CreateEffect_30203 (int nKey)
        {
                return "PrefabSkill/EffectGen/Eff_gen_condition_burn_3";       
        }
        static string CreateEffect_30301 (int nKey)
        {
                return "PrefabSkill/EffectGen/Eff_gen_condition_electric1";       
        }
        static string CreateEffect_30302 (int nKey)
        {
                return "PrefabSkill/EffectGen/Eff_gen_condition_electric2";       
        }
        static string CreateEffect_30303 (int nKey)
        {
                return "PrefabSkill/EffectGen/Eff_gen_condition_electric3";       
        }
        static string CreateEffect_30401 (int nKey)
        {
                return "PrefabSkill/EffectGen/Eff_gen_condition_bleeding";       
        }
        static string CreateEffect_30501 (int nKey)
        {
                return "PrefabSkill/EffectGen/Eff_gen_condition_ice";       
        }
        static string CreateEffect_31101 (int nKey)
        {
                return  "PrefabSkill/EffectGen/Eff_gen_condition_knockback";       
        }
        static string CreateEffect_31102 (int nKey)
        {
                return  "PrefabSkill/EffectGen/Eff_gen_condition_stun";       
        }
        static string CreateEffect_31103 (int nKey)
        {
                return  "PrefabSkill/EffectGen/Eff_gen_condition_slow";       
        }
        static string CreateEffect_31104 (int nKey)
        {
                // Returns the same path as CreateEffect_60005. Editing one of them leaves the
                // other key unchanged.
                return  "PrefabSkill/EffectGen/Eff_gen_knockdown";       
        }
        static string CreateEffect_32001 (int nKey)
        {
                return  "PrefabSkill/EffectGen/Eff_gen_condition_burn_hit";       
        }
        static string CreateEffect_32002 (int nKey)
        {
                return  "PrefabSkill/EffectGen/Eff_gen_condition_ice_hit";       
        }
        static string CreateEffect_32003 (int nKey)
        {
                return  "PrefabSkill/EffectGen/Eff_gen_condition_slow_hit";       
        }
        static string CreateEffect_32004 (int nKey)
        {
                return  "PrefabSkill/EffectGen/Eff_gen_condition_electric_hit";       
        }
        static string CreateEffect_32005 (int nKey)
        {
                return  "PrefabSkill/EffectGen/Eff_gen_condition_poison_hit";       
        }
        static string CreateEffect_50000 (int nKey)
        {
                return "PrefabSkill/EffectGen/Eff_gen_damage_normal_1";       
        }
        static string CreateEffect_50001 (int nKey)
        {
                return "PrefabSkill/EffectGen/Eff_gen_damage_critical_2";       
        }
        /// <summary>
        /// Four damage font prefabs with the suffixes MN, MC, CN and CC. No key 50102 is registered
        /// between them.
        /// </summary>
        static string CreateEffect_50100 (int nKey)
        {
                return "PrefabSkill/EffectGen/Eff_gen_DamageFont_MN";       
        }
        static string CreateEffect_50101 (int nKey)
        {
                return "PrefabSkill/EffectGen/Eff_gen_DamageFont_MC";       
        }
        static string CreateEffect_50103 (int nKey)
        {
                return "PrefabSkill/EffectGen/Eff_gen_DamageFont_CN";       
        }
        static string CreateEffect_50104 (int nKey)
        {
                return "PrefabSkill/EffectGen/Eff_gen_DamageFont_CC";       
        }
        static string CreateEffect_50200 (int nKey)
        {
                return "PrefabSkill/EffectGen/Eff_gen_Soul";       
        }
        static string CreateEffect_50201 (int nKey)
        {
                return "PrefabSkill/EffectGen/Eff_gen_Moncard_summon";       
        }
        /// <summary>
        /// Points into PrefabSkill/UI rather than EffectGen, unlike the other summon builders.
        /// </summary>
        static string CreateEffect_50202 (int nKey)
        {
                return "PrefabSkill/UI/Eff_gen_Moncard_ui";       
        }
        static string CreateEffect_150201 (int nKey)
        {
                return "PrefabSkill/EffectGen/Eff_gen_Moncard_summon_sub_1";       
        }
        static string CreateEffect_150202 (int nKey)
        {
                return "PrefabSkill/EffectGen/Eff_gen_Moncard_summon_sub_2";       
        }
        /// <summary>
        /// Keys 150203 to 150205 each return the plain summon path that 50201 also uses. Using all
        /// of them gives four cache entries for one prefab.
        /// </summary>
        static string CreateEffect_150203 (int nKey)
        {
                return "PrefabSkill/EffectGen/Eff_gen_Moncard_summon";       
        }
        static string CreateEffect_150204 (int nKey)
        {
                return "PrefabSkill/EffectGen/Eff_gen_Moncard_summon";       
        }
        static string CreateEffect_150205 (int nKey)
        {
                return "PrefabSkill/EffectGen/Eff_gen_Moncard_summon";       
        }
        static string CreateEffect_60000 (int nKey)
        {
                return "PrefabSkill/EffectGen/Eff_gen_death";       
        }
        static string CreateEffect_60001 (int nKey)
        {
                return "PrefabSkill/EffectGen/Eff_gen_Mondeath";       
        }
        static string CreateEffect_60002 (int nKey)
        {
                return "PrefabSkill/EffectGen/Eff_gen_jump";       
        }
        static string CreateEffect_60003 (int nKey)
        {
                return "PrefabSkill/EffectGen/Eff_gen_doublejump";       
        }
        static string CreateEffect_60004 (int nKey)
        {
                return "PrefabSkill/EffectGen/Eff_gen_landing";       
        }
        static string CreateEffect_60005 (int nKey)
        {
                return "PrefabSkill/EffectGen/Eff_gen_knockdown";       
        }
        static string CreateEffect_60006 (int nKey)
        {
                return "PrefabSkill/EffectGen/Eff_gen_boss_partdestruction";       
        }
        /// <summary>
        /// The two coin prefabs are loaded from the UI folder.
        /// </summary>
        static string CreateEffect_70001 (int nKey)
        {
                return "PrefabSkill/UI/Coin";       
        }
        static string CreateEffect_70002 (int nKey)
        {
                return "PrefabSkill/UI/UI_effect_coin";       
        }


        /// <summary>
        /// Monster builders. Each one serves every key mapped to it in Init, so editing a path here
        /// changes all of those keys at once. For example, CreateEffect_1201 serves 1201, 1204,
        /// 1205 and 1207.
        /// </summary>
        static string CreateEffect_1201 (int nKey)
        {
                return "PrefabSkill/Monster/Mon1_rabbit_attackSkill1";       
        }
        static string CreateEffect_1202 (int nKey)
        {
                return "PrefabSkill/Monster/Mon1_rabbit_attackSkill2_attack";       
        }
        /// <summary>
        /// Only key 101201 reaches this builder.
        /// </summary>
        static string CreateEffect_101201 (int nKey)
        {
                return "PrefabSkill/Monster/Mon1_rabbit_attackSkill2_dust";       
        }
        static string CreateEffect_1211 (int nKey)
        {
                return "PrefabSkill/Monster/Mon7_frog_attackSkill1";       
        }
        static string CreateEffect_1212 (int nKey)
        {
                return "PrefabSkill/Monster/Mon7_frog_attackSkill2_spit";       
        }
        static string CreateEffect_101202 (int nKey)
        {
                return "PrefabSkill/Monster/Mon7_frog_attackSkill2_attack";       
        }
        static string CreateEffect_101203 (int nKey)
        {
                return "PrefabSkill/Monster/Mon7_frog_attackSkill2_end";       
        }
        static string CreateEffect_1221 (int nKey)
        {
                return  "PrefabSkill/Monster/Mon13_mole_attackSkill1";      
        }
        static string CreateEffect_1222 (int nKey)
        {
                return "PrefabSkill/Monster/Mon13_mole_attackSkill2_attack";       
        }
        static string CreateEffect_101222 (int nKey)
        {
                return "PrefabSkill/Monster/Mon13_mole_attackSkill2_start";       
        }
        static string CreateEffect_1231 (int nKey)
        {
                return  "PrefabSkill/Monster/Mon19_wildboar_attackSkill1_attack";       
        }
        static string CreateEffect_1232 (int nKey)
        {
                return  "PrefabSkill/Monster/Mon19_wildboar_attackSkill2";       
        }
        static string CreateEffect_101231 (int nKey)
        {
                return  "PrefabSkill/Monster/Mon19_wildboar_attackSkill1_dash";       
        }
        static string CreateEffect_1241 (int nKey)
        {
                return   "PrefabSkill/Monster/Mon25_lizard_attackSkill1";       
        }
        static string CreateEffect_1242 (int nKey)
        {
                return  "PrefabSkill/Monster/Mon25_lizard_attackSkill2";       
        }
        static string CreateEffect_1251 (int nKey)
        {
                return  "PrefabSkill/Monster/Mon31_monkey_attackSkill1";       
        }
        static string CreateEffect_1252 (int nKey)
        {
                return  "PrefabSkill/Monster/Mon31_monkey_attackSkill2";       
        }
        static string CreateEffect_1261 (int nKey)
        {
                return "PrefabSkill/Monster/Mon37_ghost_attackSkill1";       
        }
        static string CreateEffect_1262 (int nKey)
        {
                return  "PrefabSkill/Monster/Mon37_ghost_attackSkill2_attack";       
        }
        static string CreateEffect_101262 (int nKey)
        {
                return  "PrefabSkill/Monster/Mon37_ghost_attackSkill2_dash";       
        }
        static string CreateEffect_1271 (int nKey)
        {
                return   "PrefabSkill/Monster/Mon43_mummy_attackSkill1";       
        }
        /// <summary>
        /// Key 1272 and its block get the _2 prefab, while 101272 gets the _1 prefab.
        /// </summary>
        static string CreateEffect_1272 (int nKey)
        {
                return   "PrefabSkill/Monster/Mon43_mummy_attackSkill2_2";       
        }
        static string CreateEffect_101272 (int nKey)
        {
                return   "PrefabSkill/Monster/Mon43_mummy_attackSkill2_1";       
        }
        static string CreateEffect_1281 (int nKey)
        {
                return   "PrefabSkill/Monster/Mon49_Low-classNinja_attackSkill1";       
        }
        static string CreateEffect_1282 (int nKey)
        {
                return   "PrefabSkill/Monster/Mon49_Low-classNinja_attackSkill2";       
        }
        static string CreateEffect_1291 (int nKey)
        {
                return  "PrefabSkill/Monster/Mon55_Low-classEvil_attackSkill1";       
        }
        static string CreateEffect_1292 (int nKey)
        {
                return  "PrefabSkill/Monster/Mon55_Low-classEvil_attackSkill2";       
        }
        static string CreateEffect_1301 (int nKey)
        {
                return  "PrefabSkill/Monster/Mon61_DarkCreation_attackSkill1";       
        }
        static string CreateEffect_1302 (int nKey)
        {
                return   "PrefabSkill/Monster/Mon61_DarkCreation_attackSkill2";       
        }
        static string CreateEffect_1311 (int nKey)
        {
                return   "PrefabSkill/Monster/Mon67_AlliedLancer_attackSkill1";       
        }
        static string CreateEffect_1312 (int nKey)
        {
                return   "PrefabSkill/Monster/Mon67_AlliedLancer_attackSkill2";       
        }
        static string CreateEffect_1321 (int nKey)
        {
                return  "PrefabSkill/Monster/Mon73_alliedarcher_attackSkill1";       
        }
        static string CreateEffect_1322 (int nKey)
        {
                return   "PrefabSkill/Monster/Mon73_alliedarcher_attackSkill2";       
        }
        static string CreateEffect_1331 (int nKey)
        {
                return   "PrefabSkill/Monster/Mon79_RebelLancer_attackSkill1";       
        }
        static string CreateEffect_1332 (int nKey)
        {
                return   "PrefabSkill/Monster/Mon79_RebelLancer_attackSkill2_attack";       
        }
        static string CreateEffect_101332 (int nKey)
        {
                return   "PrefabSkill/Monster/Mon79_RebelLancer_attackSkill2_dash";       
        }
        static string CreateEffect_1341 (int nKey)
        {
                return   "PrefabSkill/Monster/Mon85_RebelArcher_attackSkill1";       
        }
        static string CreateEffect_1342 (int nKey)
        {
                return   "PrefabSkill/Monster/Mon85_RebelArcher_attackSkill2";       
        }
        static string CreateEffect_1351 (int nKey)
        {
                return   "PrefabSkill/Monster/Mon91_RebelEliteSoldier_attackSkill1";       
        }
        static string CreateEffect_1352 (int nKey)
        {
                return   "PrefabSkill/Monster/Mon91_RebelEliteSoldier_attackSkill2";       
        }
        static string CreateEffect_1361 (int nKey)
        {
                return   "PrefabSkill/Monster/Mon97_StoneOctopus_attackSkill1";       
        }
        static string CreateEffect_1362 (int nKey)
        {
                return   "PrefabSkill/Monster/Mon97_StoneOctopus_attackSkill2";       
        }
        static string CreateEffect_1371 (int nKey)
        {
                return  "PrefabSkill/Monster/Mon103_StoneMushroom_attackSkill1";       
        }
        static string CreateEffect_1372 (int nKey)
        {
                return  "PrefabSkill/Monster/Mon103_StoneMushroom_attackSkill2";       
        }
        /// <summary>
        /// These builders return Mon4 wildboar paths and are separate from the Mon19 wildboar
        /// builders for 1231 and 1232. The builders for 1382 and 1383 return the same skill2 path.
        /// </summary>
        static string CreateEffect_1381 (int nKey)
        {
                return   "PrefabSkill/Monster/Mon4_wildboar_attackSkill1";       
        }
        static string CreateEffect_1382 (int nKey)
        {
                return   "PrefabSkill/Monster/Mon4_wildboar_attackSkill2";       
        }
        static string CreateEffect_1383 (int nKey)
        {
                return   "PrefabSkill/Monster/Mon4_wildboar_attackSkill2";       
        }
        /// <summary>
        /// Boss builders from here on each serve exactly one key in Init.
        /// </summary>
        static string CreateEffect_1391 (int nKey)
        {
                return   "PrefabSkill/Monster/Boss115_Chimera_attack1";       
        }
        static string CreateEffect_1392 (int nKey)
        {
                return   "PrefabSkill/Monster/Boss115_Chimera_attack2";       
        }
        static string CreateEffect_1393 (int nKey)
        {
                return   "PrefabSkill/Monster/Boss115_Chimera_attack3";       
        }
        static string CreateEffect_1394 (int nKey)
        {
                return   "PrefabSkill/Monster/Boss115_Chimera_attack4";       
        }
        static string CreateEffect_1395 (int nKey)
        {
                return   "PrefabSkill/Monster/Boss115_Chimera_attack5";       
        }
        /// <summary>
        /// Three builders, one per small circle prefab, registered under 101394 to 101396.
        /// </summary>
        static string CreateEffect_101394 (int nKey)
        {
                return   "PrefabSkill/Monster/Boss115_Chimera_attack4_smallcircle_first";       
        }
        static string CreateEffect_101395 (int nKey)
        {
                return  "PrefabSkill/Monster/Boss115_Chimera_attack4_smallcircle_second";       
        }
        static string CreateEffect_101396 (int nKey)
        {
                return   "PrefabSkill/Monster/Boss115_Chimera_attack4_smallcircle_third";       
        }
        static string CreateEffect_1396 (int nKey)
        {
                return   "PrefabSkill/Monster/Boss119_RockHound_attackSkill1";       
        }
        static string CreateEffect_1397 (int nKey)
        {
                return   "PrefabSkill/Monster/Boss119_RockHound_attackSkill2";       
        }
        static string CreateEffect_1398 (int nKey)
        {
                return   "PrefabSkill/Monster/Boss119_RockHound_attackSkill3";       
        }
        static string CreateEffect_1399 (int nKey)
        {
                return  "PrefabSkill/Monster/Boss119_RockHound_attackSkill4";       
        }
        /// <summary>
        /// RockHound effects outside its attacks, keyed from 61396 to 61406.
        /// </summary>
        static string CreateEffect_61396 (int nKey)
        {
                return   "PrefabSkill/Monster/Boss119_RockHound_death_1";       
        }
        static string CreateEffect_61397 (int nKey)
        {
                return   "PrefabSkill/Monster/Boss119_RockHound_walk_1";       
        }
        static string CreateEffect_61398 (int nKey)
        {
                return  "PrefabSkill/Monster/Boss119_RockHound_walk_2";       
        }
        static string CreateEffect_61399 (int nKey)
        {
                return  "PrefabSkill/Monster/Boss119_RockHound_walk_3";       
        }
        static string CreateEffect_61400 (int nKey)
        {
                return  "PrefabSkill/Monster/Boss119_RockHound_walk_4";       
        }
        static string CreateEffect_61401 (int nKey)
        {
                return  "PrefabSkill/Monster/Boss119_RockHound_backwalk_1";       
        }
        static string CreateEffect_61402 (int nKey)
        {
                return  "PrefabSkill/Monster/Boss119_RockHound_backwalk_2";       
        }
        static string CreateEffect_61403 (int nKey)
        {
                return "PrefabSkill/Monster/Boss119_RockHound_backwalk_3";       
        }
        static string CreateEffect_61404 (int nKey)
        {
                return  "PrefabSkill/Monster/Boss119_RockHound_backwalk_4";       
        }
        static string CreateEffect_61405 (int nKey)
        {
                return  "PrefabSkill/Monster/Boss119_RockHound_down_1";       
        }
        static string CreateEffect_61406 (int nKey)
        {
                return "PrefabSkill/Monster/Boss119_RockHound_wake_1";       
        }
        static string CreateEffect_1400 (int nKey)
        {
                return "PrefabSkill/Monster/Boss125_Drakhan_attackSkill1";       
        }
        static string CreateEffect_1401 (int nKey)
        {
                return  "PrefabSkill/Monster/Boss125_Drakhan_attackSkill2";       
        }
        static string CreateEffect_1402 (int nKey)
        {
                return  "PrefabSkill/Monster/Boss125_Drakhan_attackSkill3";       
        }
        static string CreateEffect_1403 (int nKey)
        {
                return "PrefabSkill/Monster/Boss125_Drakhan_attackSkill4";       
        }
        static string CreateEffect_1404 (int nKey)
        {
                return "PrefabSkill/Monster/Boss125_Drakhan_attackSkill5";       
        }
        static string CreateEffect_61410 (int nKey)
        {
                return "PrefabSkill/Monster/Boss125_Drakhan_stop_1";       
        }
        static string CreateEffect_61411 (int nKey)
        {
                return  "PrefabSkill/Monster/Boss125_Drakhan_down_1";       
        }
        static string CreateEffect_61412 (int nKey)
        {
                return  "PrefabSkill/Monster/Boss125_Drakhan_death_1";       
        }
        static string CreateEffect_1411 (int nKey)
        {
                return   "PrefabSkill/Monster/Mon133_Merman_attackSkill1";       
        }
        static string CreateEffect_1412 (int nKey)
        {
                return   "PrefabSkill/Monster/Mon133_Merman_attackSkill2";       
        }
        static string CreateEffect_1421 (int nKey)
        {
                return   "PrefabSkill/Monster/Mon139_Eagle_attackSkill1";       
        }
        static string CreateEffect_1422 (int nKey)
        {
                return   "PrefabSkill/Monster/Mon139_Eagle_attackSkill2";       
        }
        static string CreateEffect_1431 (int nKey)
        {
                return   "PrefabSkill/Monster/Mon145_Golem_attackSkill1";       
        }
        static string CreateEffect_1432 (int nKey)
        {
                return  "PrefabSkill/Monster/Mon145_Golem_attackSkill2";       
        }
        static string CreateEffect_1441 (int nKey)
        {
                return   "PrefabSkill/Monster/Mon152_IceFairy_attackSkill1";       
        }
        static string CreateEffect_1442 (int nKey)
        {
                return   "PrefabSkill/Monster/Mon152_IceFairy_attackSkill2";       
        }
        static string CreateEffect_1451 (int nKey)
        {
                return  "PrefabSkill/Monster/Mon157_Bear_attackSkill1";       
        }
        static string CreateEffect_1452 (int nKey)
        {
                return   "PrefabSkill/Monster/Mon157_Bear_attackSkill2";       
        }
        static string CreateEffect_101452 (int nKey)
        {
                return   "PrefabSkill/Monster/Mon157_Bear_attackSkill2_dash";       
        }
        static string CreateEffect_1471 (int nKey)
        {
                return   "PrefabSkill/Monster/Mon169_Robot_attackSkill1";       
        }
        static string CreateEffect_1472 (int nKey)
        {
                return  "PrefabSkill/Monster/Mon169_Robot_attackSkill2";       
        }
        /// <summary>
        /// Keys 1461 to 1468 mix two boss prefixes: Boss164_Blon for 1461, 1462 and 101462, and
        /// Boss163_Blok for 1463 to 1468.
        /// </summary>
        static string CreateEffect_1461 (int nKey)
        {
                return  "PrefabSkill/Monster/Boss164_Blon_attackSkill1";       
        }
        static string CreateEffect_1462 (int nKey)
        {
                return  "PrefabSkill/Monster/Boss164_Blon_attackSkill2_start";       
        }
        static string CreateEffect_101462 (int nKey)
        {
                return  "PrefabSkill/Monster/Boss164_Blon_attackSkill2_end";       
        }
        static string CreateEffect_1463 (int nKey)
        {
                return  "PrefabSkill/Monster/Boss163_Blok_attackSkill1_stone";       
        }
        static string CreateEffect_1464 (int nKey)
        {
                return  "PrefabSkill/Monster/Boss163_Blok_attackSkill1_start";       
        }
        static string CreateEffect_1465 (int nKey)
        {
                return  "PrefabSkill/Monster/Boss163_Blok_attackSkill2";       
        }
        static string CreateEffect_1466 (int nKey)
        {
                return  "PrefabSkill/Monster/Boss163_Blok_attackSkill3";       
        }
        static string CreateEffect_1467 (int nKey)
        {
                return  "PrefabSkill/Monster/Boss163_Blok_attackSkill4_stone";       
        }
        static string CreateEffect_1468 (int nKey)
        {
                return  "PrefabSkill/Monster/Boss163_Blok_attackSkill4_jump";       
        }
        /// <summary>
        /// Registered under 160006 in the general section of Init, though placed among the monster
        /// builders.
        /// </summary>
        static string CreateEffect_160006 (int nKey)
        {
                return  "PrefabSkill/EffectGen/Eff_gen_boss_partdestruction_text";       
        }
        /// <summary>
        /// Key 61470 returns a Blok knockdown prefab from the Monster folder.
        /// </summary>
        static string CreateEffect_61470 (int nKey)
        {
                return  "PrefabSkill/Monster/Boss163_Blok_knockdown_eff";       
        }


        /// <summary>
        /// Returns a pooled or new instance for Key that has been restarted and given Subject
        /// through EffectCommonInit, or null when Key is unregistered. On the first request it
        /// loads the prefab and creates the EffectList and one instance. Later requests ask the
        /// list for an instance and instantiate a fresh copy only when the list is empty or Get
        /// yields null. Each new copy is pushed into the list.
        /// </summary>
        public UnityEngine.GameObject GetStorageEffect (int Key, Transform Subject)
        {
                // Stays null for an unregistered key. The method then skips EffectCommonInit and
                // returns null instead of throwing.
                UnityEngine.GameObject go = null;
                EffectList List;
                // A missing cache entry means this manager has not loaded the key yet, or its
                // entry was removed by DestroyKey or DestroyAll.
                if (!EffectMgr.TryGetValue (Key, out List)) {
                        CreateEffect func;
                        // TryGetValue instead of the indexer keeps an unregistered key from
                        // throwing, and such a key leaves no cache entry behind.
                        if (EffectCallFunc.TryGetValue (Key, out func)) {
                                List = new EffectList ();
                                EffectMgr.Add (Key, List);
                                // The builder's path goes through AssetManager.Load once per cache
                                // entry. The loaded prefab is kept in clone, and every later
                                // instance for this key is copied from it.
                                List.clone = AssetManager.Load<GameObject> (func.Invoke (Key));
                                // Instantiate returns Object, so the as cast gives the GameObject
                                // copy. That copy is pushed into the key's list.
                                go = Instantiate (List.clone) as GameObject;
                                List.Push (go);
                        
                        }
                } else {
                        // The Count check means Get is called only on a non-empty list. An empty
                        // list falls through to making a new copy.
                        if (List.Count > 0) {
                                go = List.Get ();
                        }
                        // Null here covers both an empty list and a Get that returned nothing.
                        // Unity's overloaded equality also treats a destroyed GameObject as null.
                        if (go == null) {
                                // The outer lookup already found this entry, so this one returns
                                // the same list. A fresh copy of clone is made and pushed, and the
                                // list grows by one each time no stored instance is handed out.
                                if (EffectMgr.TryGetValue (Key, out List)) {
                                        go = Instantiate (List.clone) as GameObject;
                                        List.Push (go);
                                }
                        }
                }
                // Only a non-null instance is initialised. A fresh copy that is already active is
                // switched off and on inside EffectCommonInit, so its enable logic runs again.
                if (go != null) {
                        EffectCommonInit (go, Subject, Key);
                }
                return go;
        }

        /// <summary>
        /// Same lookup, loading and pooling as GetStorageEffect, but the instance is returned
        /// without toggling and without the Init message. The caller decides when to activate it
        /// and what to pass to it.
        /// </summary>
        public UnityEngine.GameObject GetStorageEffectNonInit (int Key, Transform Subject)
        {
                UnityEngine.GameObject go = null;
                EffectList List;
                if (!EffectMgr.TryGetValue (Key, out List)) {
                        CreateEffect func;
                        // On the first request for Key, this registers the list, loads the prefab
                        // once and stores one instance in it, just as GetStorageEffect does.
                        if (EffectCallFunc.TryGetValue (Key, out func)) {
                                List = new EffectList ();
                                EffectMgr.Add (Key, List);
                                List.clone = AssetManager.Load<GameObject> (func.Invoke (Key));
                                go = Instantiate (List.clone) as GameObject;
                                List.Push (go);
                        
                        }
                } else {
                        // Reuses an instance from the list when it has entries; otherwise the
                        // stored prefab is copied again and pushed.
                        if (List.Count > 0) {
                                go = List.Get ();
                        }
                        if (go == null) {
                                if (EffectMgr.TryGetValue (Key, out List)) {
                                        go = Instantiate (List.clone) as GameObject;
                                        List.Push (go);
                                }
                        }
                }
                // Null for an unregistered key. A returned instance keeps whatever active state it
                // already had.
                return go;
        }
        
        /// <summary>
        /// Preloads Key so a later request can reuse an instance instead of loading. Returns true
        /// only when this call loaded the prefab, created the cache entry and pushed one inactive
        /// instance. Returns false for an unregistered key, for a key already cached (nothing is
        /// added then), and when the load gives null, in which case no entry is created.
        /// </summary>
        public bool StockEffect (int Key)
        {
                CreateEffect func;
                if (EffectCallFunc.TryGetValue (Key, out func)) {
                        // An existing entry means the prefab is already loaded. Stocking twice
                        // neither reloads nor adds a second instance.
                        if (EffectMgr.ContainsKey (Key)) {
                                return false;
                        }
        
                        GameObject ef = AssetManager.Load<GameObject> (func.Invoke (Key));
                        // The load result is checked before the entry is added, so a failed load
                        // leaves no entry with a null clone, and a later request can try the load
                        // again.
                        if (ef != null) {
                                EffectList List = new EffectList ();
                                List.clone = ef;
                                EffectMgr.Add (Key, List);
                                GameObject go = Instantiate (List.clone) as GameObject;
                                List.Push (go);
                                // Unity's implicit bool conversion is false for a null or
                                // destroyed object. Deactivating the stocked copy keeps it hidden
                                // until it is handed out and initialised.
                                if (go) {
                                        go.SetActive (false);
                                }
                                return true;
                        }
                }
                return false;
        }

        /// <summary>
        /// Returns a new inactive copy of Key's prefab that is not pushed into the cache list. The
        /// caller owns it, and DestroyKey and DestroyAll never reach it; only the prefab is cached.
        /// Unlike GetStorageEffect, this reads EffectCallFunc with the indexer, so an unregistered
        /// key throws KeyNotFoundException.
        /// </summary>
        public UnityEngine.GameObject GetEffect (int Key)
        {
                EffectList List;
                if (!EffectMgr.TryGetValue (Key, out List)) {
                        CreateEffect func = EffectCallFunc [Key];
                        List = new EffectList ();
                        // The entry is created on first use even though no instance is stored. A
                        // later GetStorageEffect call finds the entry with an empty list and
                        // builds its first pooled copy from clone.
                        List.clone = AssetManager.Load<GameObject> (func.Invoke (Key));
                        EffectMgr.Add (Key, List);
                }
                GameObject go = Instantiate (List.clone) as GameObject;
                
                // Deactivated at once, so effects that start on enable do not run until the caller
                // activates the copy.
                if (go) {
                        go.SetActive (false);
                }
                return go;
        }
        
        /// <summary>
        /// Coroutine that caches only the prefab for Key, loading it asynchronously from an asset
        /// bundle rather than through AssetManager.Load; no instance is created. It relies on
        /// Unity's coroutine scheduler, as started by StartCoroutine, to wait on the request at the
        /// yield. An already cached key finishes at once, and an unregistered key throws
        /// KeyNotFoundException from the indexer.
        /// </summary>
        public IEnumerator StockEffectAsync (int Key)
        {
                EffectList List;
                if (!EffectMgr.TryGetValue (Key, out List)) {
                        CreateEffect func = EffectCallFunc [Key];
                        string pathName = func.Invoke (Key);
                        // The builder's path selects the bundle through AssetManager.CreateBundle,
                        // and its assetBundle member is the bundle the prefab is read from.
                        AssetBundle ab = AssetManager.CreateBundle (pathName).assetBundle;
                        // Only the last path segment names the asset inside the bundle.
                        // Path.GetFileName on PrefabSkill/Character/Eff_cha1_attack_1 gives
                        // Eff_cha1_attack_1, so each prefab must be stored in its bundle under
                        // that bare name.
                        AssetBundleRequest abr = ab.LoadAssetAsync (System.IO.Path.GetFileName (pathName), typeof(GameObject));
                        // Execution resumes here once the request completes, which may be several
                        // frames later. The cache check above ran before this wait.
                        yield return abr;
                        List = new EffectList ();
                        // The as cast stores null in clone when the request's asset is missing or
                        // is not a GameObject.
                        List.clone = abr.asset as GameObject;
                        EffectMgr.Add (Key, List);
                }
        
                // Ends the coroutine. It is reached straight away when Key was already cached.
                yield break;
        
        }

        /// <summary>
        /// Static, so it works without a manager instance, but it still needs Init to have run. It
        /// returns the builder's path without loading anything; GetEffectPath(1203), for example,
        /// gives the Mon1_rabbit_attackSkill2_attack path through CreateEffect_1202. An
        /// unregistered key throws KeyNotFoundException.
        /// </summary>
        public static string GetEffectPath (int Key)
        {
                return EffectCallFunc [Key].Invoke (Key);
        }

        /// <summary>
        /// Checks the static registration table, not this manager's cache. It is true for a
        /// registered key that was never loaded, and false for every key before Init. Checking it
        /// first avoids the KeyNotFoundException from GetEffect, GetEffectPath and
        /// StockEffectAsync.
        /// </summary>
        public bool ContainsKey (int Key)
        {
                return EffectCallFunc.ContainsKey (Key);
        }

        /// <summary>
        /// Restarts Effect and hands it Subject. Turning an active object off first makes the
        /// following SetActive(true) raise OnDisable and OnEnable again, so a reused instance that
        /// is still active replays like a fresh one. SendMessage then calls any method named Init
        /// on the object's components, passing Subject as the argument.
        /// </summary>
        public void EffectCommonInit (GameObject Effect, Transform Subject, int Key = 0)
        {
                // The check skips the disable step for an instance that is already inactive, such
                // as a stocked one.
                if (Effect.activeSelf) {
                        Effect.SetActive (false);
                }
                Effect.SetActive (true);
                // Sent after activation because Unity does not deliver SendMessage to inactive
                // objects. DontRequireReceiver keeps an object without an Init method from raising
                // an error.
                Effect.SendMessage ("Init", Subject, SendMessageOptions.DontRequireReceiver);
        }

        /// <summary>
        /// Drops Key's cache entry. RemoveAll runs on the list first so EffectList deals with its
        /// instances, then the entry is removed, and the next request for Key loads the prefab
        /// again. The indexer throws KeyNotFoundException when Key was never loaded or was already
        /// destroyed. ContainsKey checks registration rather than this cache, so it does not guard
        /// this call.
        /// </summary>
        public void DestroyKey (int Key)
        {
                EffectMgr [Key].RemoveAll ();
                EffectMgr.Remove (Key);
        
        }

        /// <summary>
        /// Empties every cached list and then the whole cache. Afterwards each key behaves as it
        /// did on its first request.
        /// </summary>
        public void DestroyAll ()
        {
                foreach (KeyValuePair<int,EffectList> Temp in EffectMgr) {
                        Temp.Value.RemoveAll ();
                }
                // The cache is cleared after the loop because changing a Dictionary while
                // enumerating it with foreach throws InvalidOperationException.
                EffectMgr.Clear ();
        
        }

        /// <summary>
        /// Runs when Unity destroys the component. It drops the cache and the static reference.
        /// EffectMgr is left null, so this manager must not be asked for effects afterwards, and
        /// Instance returns null until another manager runs Awake.
        /// </summary>
        void OnDestroy ()
        {
                EffectMgr.Clear ();
                EffectMgr = null;
                s_Instance = null;
        }
}
