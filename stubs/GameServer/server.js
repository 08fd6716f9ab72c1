// Stand-in for the game's server (the socket.io server that WelveNoClient talks to).
// It keeps every user in memory (lost when it stops), hands out ids and session tokens, answers
// the message catalogue of the client (DataAPI, UserAPI, HelperAPI, CibaNetworkTime) and stores
// the changes the client sends, so that the later pulls return them. It checks no auth hash,
// grants nothing by itself and makes no game rules: the client computes every change.
//
// It also stands in for the resource server: GET /urdata/<file> serves the updatable resources
// (INI URDownload.URL) from <assets>/StreamingAssets/URData.
//
// Usage: node server.js <port> [assets]    (listens on 127.0.0.1; port 0 picks a free one)
//   assets: the game's data folder (default: env WELVENO_ASSETS, else 001_WelveNo/Assets of the
//   checkout); new users get one generic unit per Research of its GenericUnitResearch.xml (the
//   starting fleet's unlocked), and orders name the store product id of IAPProduct.xml.
// Prints "listening <port>" once it accepts connections.
// Times are Unix milliseconds as strings (CibaDateTime).
// Reply of every request: { code, data } (code 0 = success; the others are RspCode's table).
'use strict';

const http = require('http');
const crypto = require('crypto');
const fs = require('fs');
const path = require('path');
const { Server } = require('socket.io');

const VERSION = '1.7.2b5'; // envelope version the client sends as "v"

const CODE = {
	OK: 0,
	ERROR: 1,           // unknown message or bad request
	VERSION: 2,         // envelope version not served
	TOKEN: 3,           // session token unknown (log in again)
	NO_USER: 101,
	PASSWORD: 102,
	USER_EXISTS: 103,
	NO_PVP_ENEMY: 201,  // cruise PVP: no other player's fleet at sea
};

// Slots of the random quests; the client fills the invalid ones (DataRandomQuestList.RefreshList).
const RANDOM_QUEST_SLOTS = 3;

// PVP record read states (VSCruisePVPRecordReadState)
const READ = { NOTICE: 9, NEW: 8, NORMAL: 0, DELETE: -1 };

const ASSETS = path.resolve(process.argv[3] || process.env.WELVENO_ASSETS || path.join(__dirname, '../../001_WelveNo/Assets'));
const URDATA = path.join(ASSETS, 'StreamingAssets/URData');

// The store product id of a billing product (the IAPProductId of its Product in IAPProduct.xml), or ''.
function storeProductId(productName) {
	const xml = fs.readFileSync(path.join(ASSETS, 'Bundle/data/define.abb/IAPProduct.xml'), 'utf8');
	for (const m of xml.matchAll(/<Product\b[^>]*>[\s\S]*?<\/Product>/g)) {
		const name = /\bname="([^"]*)"/.exec(m[0]);
		const id = /<IAPProductId\s+value="([^"]*)"/.exec(m[0]);
		if (name && id && name[1] === productName) return id[1];
	}
	return '';
}

// A new user's fleet: the units of the first mission and a frigate in the four unit slots the battle reads, the turret and the base skill.
const START_FLEET = { units: ['Human_Bomber', 'Human_Medic', 'Human_BattleShip', 'Human_Frigate'], customUnits: [], turret: 'Human_TurretNormal', skill: 'BaseLaser' };

// A new user's generic units: one per Research, no blueprints or drivers; those of the starting fleet unlocked (level 1).
function newGenericUnits() {
	const xml = fs.readFileSync(path.join(ASSETS, 'Bundle/data/define.abb/GenericUnitResearch.xml'), 'utf8');
	const start = [...START_FLEET.units, START_FLEET.turret, START_FLEET.skill];
	return Array.from(xml.matchAll(/<Research\b[^>]*>/g), m => {
		const n = /\bname="([^"]*)"/.exec(m[0])[1];
		return { id: Number(/\bid="(\d+)"/.exec(m[0])[1]), n, l: start.includes(n) ? 1 : 0, s: 0, b: 0, i: [], sl: [], d: [] };
	});
}

// A new user's daily quests: one per DailyQuest of its DailyQuest.xml, no progress.
function newDailyQuests() {
	const xml = fs.readFileSync(path.join(ASSETS, 'Bundle/data/define.abb/DailyQuest.xml'), 'utf8');
	return Array.from(xml.matchAll(/<DailyQuest\b[^>]*\bid="(\d+)"/g), m => ({ id: Number(m[1]), p: 0, c: false }));
}

const users = new Map();   // id -> user
const sessions = new Map(); // token -> user
let nextUserId = 100001;
let nextRecordId = 1;

function ts(date) {
	return String((date || new Date()).getTime());
}

function newId() {
	return crypto.randomBytes(12).toString('hex');
}

// A new user's lists: empty, or the plainest starting values the client's pull code accepts.
function newUser(fields) {
	const now = ts();
	const user = Object.assign({
		id: String(nextUserId++),
		password: '',
		deviceId: '',
		isRegister: false,
		nickName: '',
		phoneNumber: '',
		email: '',
		createTS: now,
		registerTS: '',
		loginTS: '',
		onlineTS: now,
		token: '',
		mails: [],
		orders: {},
		data: {
			account: { money: 0, bill: 0, crystal: 0, productPoint: 0 },
			playerBase: { level: 1, exp: 0, talentTechPoint: 0 },
			playerInfo: { maxFuel: 100, fuel: 100, partCapacity: 100, customUnitCapacity: 10, fuelRefreshTS: '', dailyQuestTS: '' },
			topUp: {
				vipLevel: 0, topUpPoint: 0, contract1: false, contract2: false,
				contract1CanSign: true, contract2CanSign: true, contract1Point: 0, contract2Point: 0,
				contract1EndTS: '', contract2EndTS: '',
			},
			genericUnits: newGenericUnits(),
			fleetInUse: JSON.parse(JSON.stringify(START_FLEET)),
			customUnits: [],
			parts: [],
			missionPass: { normal1: '', normal2: '', normal3: '', hard1: '', hard2: '', hard3: '', crazy1: '', crazy2: '', crazy3: '' },
			shopRecords: [],
			playerItems: [],
			dailyQuests: newDailyQuests(),
			randomQuests: Array.from({ length: RANDOM_QUEST_SLOTS }, (_, i) => ({ id: i, v: false })),
			playerStates: [],
			talentTech: '',
			dataSlots: [],
			cruiseFleets: [],
			cruiseEnemies: [],
		},
	}, fields);
	users.set(user.id, user);
	return user;
}

// The user's id, password and session token; a new token at login (the old one stops working).
function session(user, renew) {
	if (renew || !user.token) {
		sessions.delete(user.token);
		user.token = newId();
		sessions.set(user.token, user);
	}
	return { id: user.id, password: user.password, token: user.token };
}

function findRegistered(phoneNumber, email, except) {
	for (const u of users.values()) {
		if (u === except || !u.isRegister) continue;
		if ((phoneNumber && u.phoneNumber === phoneNumber) || (email && u.email === email)) return u;
	}
	return null;
}

// ---- list helpers -----------------------------------------------------------------------------
function byKey(list, key, value) {
	return list.find(e => e && e[key] === value);
}

function upsert(list, item, key = 'id') {
	const i = list.findIndex(e => e && e[key] === item[key]);
	if (i < 0) list.push(item); else list[i] = item;
	return item;
}

function merge(list, item, key = 'id') {
	const old = byKey(list, key, item[key]);
	if (old) return Object.assign(old, item);
	list.push(item);
	return item;
}

function remove(list, value, key = 'id') {
	const i = list.findIndex(e => e && e[key] === value);
	if (i >= 0) list.splice(i, 1);
}

function asArray(v) {
	return v === undefined || v === null ? [] : (Array.isArray(v) ? v : [v]);
}

function unit(d, id) {
	return byKey(d.genericUnits, 'id', id);
}

function fleet(d, id) {
	return byKey(d.cruiseFleets, 'id', id);
}

function item(d, id, name) {
	return byKey(d.playerItems, 'id', id) || upsert(d.playerItems, { id, n: name || '', a: 0 });
}

function state(d, id) {
	return byKey(d.playerStates, 'id', id) || upsert(d.playerStates, { id, n: '', i: 0, s: '' });
}

// ---- pulls --------------------------------------------------------------------------------------
const PULL = {
	account: d => ({
		moneyStr: String(d.account.money), billStr: String(d.account.bill),
		crystalStr: String(d.account.crystal), productPointStr: String(d.account.productPoint),
	}),
	genericUnits: d => d.genericUnits,
	playerBase: (d, u) => Object.assign({}, d.playerBase, { nickName: u.nickName }),
	fleetInUse: d => d.fleetInUse,
	parts: d => d.parts,
	customUnits: d => d.customUnits,
	playerInfo: d => d.playerInfo,
	topUp: d => d.topUp,
	missionPass: d => d.missionPass,
	shopRecords: d => d.shopRecords,
	playerItems: d => d.playerItems,
	dailyQuests: d => d.dailyQuests,
	randomQuests: d => d.randomQuests,
	playerStates: d => d.playerStates,
	talentTech: d => d.talentTech,
	dataSlots: d => d.dataSlots,
	cruiseFleets: d => d.cruiseFleets,
	cruiseFleetsScore: d => d.cruiseFleets.map(f => ({ id: f.id, r: f.r || 0 })),
	cruiseEnemies: d => d.cruiseEnemies,
};

const ALL_PULL = [
	['account', 'playerBase', 'playerInfo', 'topUp'],
	['genericUnits', 'fleetInUse', 'customUnits'],
	['parts'],
	['missionPass', 'shopRecords', 'playerItems', 'dailyQuests', 'randomQuests', 'playerStates'],
	['talentTech', 'dataSlots', 'cruiseFleets', 'cruiseFleetsScore', 'cruiseEnemies'],
];

function pull(user, keys) {
	const res = {};
	for (const k of keys) res[k] = PULL[k](user.data, user);
	return res;
}

// A player's fleet as another player fights it (PlayerData.LoadCruiseFleetPVP).
function pvpData(user, f) {
	return Object.assign({ id: user.id }, pull(user, ['genericUnits', 'playerBase', 'parts', 'customUnits', 'talentTech']), { cruiseFleets: [f] });
}

function pvpRecordsOf(user, onlyNotice) {
	const res = [];
	for (const u of users.values()) {
		for (const r of u.pvpRecords || []) {
			if (r.userId === user.id && !onlyNotice && r.readState !== READ.DELETE) res.push(r);
			else if (r.userIdOpp === user.id && r.readStateOpp !== READ.DELETE && (!onlyNotice || r.readStateOpp === READ.NOTICE)) res.push(r);
		}
	}
	return res;
}

function pvpRecord(id) {
	for (const u of users.values()) {
		const r = byKey(u.pvpRecords || [], 'id', id);
		if (r) return r;
	}
	return null;
}

// ---- the changes a request carries (the AS_*/DP_* fields of the client) -------------------------
function applyChanges(user, msg, q) {
	const d = user.data;
	const acc = (list, sign) => asArray(list).forEach(c => { d.account[c.type] = (d.account[c.type] || 0) + sign * c.amount; });
	acc(q.accountCosts, -1);
	acc(q.accountAdds, 1);

	asArray(q.playerItems).forEach(i => upsert(d.playerItems, i));
	asArray(q.playerItemCosts).forEach(c => { item(d, c.id, c.name).a -= c.amount; });
	asArray(q.playerItemAdds).forEach(c => { const i = item(d, c.id, c.name); i.a += c.amount; i.n = c.name; });

	asArray(q.playerStates).forEach(s => upsert(d.playerStates, s));
	if (q.playerStateNew && !byKey(d.playerStates, 'id', q.playerStateNew.id)) d.playerStates.push(q.playerStateNew);
	asArray(q.playerStateValues).concat(asArray(q.playerStateValue), asArray(q.playerStateInt), asArray(q.playerStateStr)).forEach(v => {
		const s = state(d, v.id);
		if (v.i !== undefined) s.i = v.i;
		if (v.s !== undefined) s.s = v.s;
	});

	const info = d.playerInfo;
	if (q.fuelCost) {
		info.fuel -= q.fuelCost.fuelCost;
		if (q.fuelCost.fuelRefreshTS !== undefined) info.fuelRefreshTS = q.fuelCost.fuelRefreshTS;
	}
	[q.fuelAdd, q.fuelRefresh].forEach(f => {
		if (!f) return;
		info.fuel += f.fuelAdd;
		info.fuelRefreshTS = f.fuelRefreshTS;
	});
	if (q.dailyQuestTS !== undefined) {
		info.dailyQuestTS = q.dailyQuestTS;
		d.dailyQuests.forEach(x => { x.p = 0; x.c = false; });
	}

	if (q.missionPassStar) d.missionPass[q.missionPassStar.diffcult] = q.missionPassStar.value;

	if (q.playerBaseExpAdd) d.playerBase.exp += q.playerBaseExpAdd.expAdd;
	if (q.playerBaseLevelUp) {
		d.playerBase.level += q.playerBaseLevelUp.levelAdd;
		d.playerBase.exp = q.playerBaseLevelUp.exp;
	}
	if (q.talentTech !== undefined) d.talentTech = q.talentTech;
	if (q.fleetInUse) d.fleetInUse = q.fleetInUse;

	// generic units and their drivers
	asArray(q.blueprintAdds).forEach(b => { const x = unit(d, b.id); if (x) x.b += b.amount; });
	asArray(q.blueprintCost).forEach(b => { const x = unit(d, b.id); if (x) x.b -= b.amount; });
	if (q.unitLevelUp) { const x = unit(d, q.unitLevelUp.id); if (x) x.l += q.unitLevelUp.levelAdd; }
	if (q.unitId !== undefined) { const x = unit(d, q.unitId); if (x) x.l = 1; }
	if (q.driverSlotUnlock) { const x = unit(d, q.driverSlotUnlock.unitId); if (x) x.sl[q.driverSlotUnlock.driverSlotId] = 1; }
	[q.driverAdd, q.driverRecreate].forEach(dr => {
		if (!dr) return;
		const x = unit(d, dr.unitId);
		if (x) upsert(x.d, { id: dr.id, n: dr.n, q: dr.q, l: dr.l, s: dr.s });
	});
	if (q.driverInstall) { const x = unit(d, q.driverInstall.unitId); if (x) x.i[q.driverInstall.driverSlotId] = q.driverInstall.driverId; }
	if (q.driverRemove) { const x = unit(d, q.driverRemove.unitId); if (x) remove(x.d, q.driverRemove.id); }
	if (q.driverUninstall) { const x = unit(d, q.driverUninstall.unitId); if (x) x.i[q.driverUninstall.driverSlotId] = 0; }
	if (q.driverLevelUp) {
		const x = unit(d, q.driverLevelUp.unitId);
		const dr = x && byKey(x.d, 'id', q.driverLevelUp.id);
		if (dr) dr.l += q.driverLevelUp.levelAdd;
	}

	// parts and custom units
	asArray(q.parts).forEach(p => { if (msg === 'parts.sell') remove(d.parts, p.id); else upsert(d.parts, p); });
	if (q.partLevelUp) { const p = byKey(d.parts, 'id', q.partLevelUp.id); if (p) p.l += q.partLevelUp.levelAdd; }
	if (q.customUnit) merge(d.customUnits, q.customUnit);
	asArray(q.customUnits).forEach(c => { if (msg === 'customUnits.remove') remove(d.customUnits, c.id); else merge(d.customUnits, c); });

	// shop records, quests, save slots
	asArray(q.shopRecord).concat(asArray(q.shopRecords)).forEach(r => upsert(d.shopRecords, r));
	if (q.dailyQuestProgress) { const x = byKey(d.dailyQuests, 'id', q.dailyQuestProgress.id); if (x) x.p = q.dailyQuestProgress.p; }
	if (q.dailyQuestClaim) { const x = byKey(d.dailyQuests, 'id', q.dailyQuestClaim.id); if (x) x.c = true; }
	asArray(q.randomQuests).forEach(r => upsert(d.randomQuests, r));
	if (q.randomQuestProgress) { const x = byKey(d.randomQuests, 'id', q.randomQuestProgress.id); if (x) x.p = q.randomQuestProgress.p; }
	if (q.randomQuestClaim) { const x = byKey(d.randomQuests, 'id', q.randomQuestClaim.id); if (x) { x.c = true; x.v = false; } }
	if (q.dataSlotSet) upsert(d.dataSlots, { slotId: q.dataSlotSet.slotId, data: q.dataSlotSet.data, check: q.dataSlotSet.check }, 'slotId');

	// cruise fleets and their enemies
	if (q.cruiseFleetUnlock) upsert(d.cruiseFleets, { id: q.cruiseFleetUnlock.id, l: 1, t: '', b: 0, p: 0, w: 0, y: 0, u: [], c: [], r: 0 });
	const cf = (o, fn) => { if (!o) return; const f = fleet(d, o.id); if (f) fn(f, o); };
	cf(q.cruiseBattleUse, (f, o) => { f.b -= o.battleUseCount; });
	cf(q.cruiseBattlePlaySet, (f, o) => { f.y = o.value; });
	cf(q.cruiseWinCountAdd, (f, o) => { f.w += o.amount; });
	cf(q.cruiseWinPointAdd, (f, o) => { f.p += o.amount; });
	cf(q.cruiseWinPointReduce, (f, o) => { f.p -= o.amount; });
	cf(q.cruiseSail, (f, o) => { Object.assign(f, { t: o.startTimeTS, b: 0, p: 0, w: 0, y: 0, r: o.score }); });
	cf(q.cruiseReturn, f => { Object.assign(f, { t: '', b: 0, p: 0, w: 0, y: 0 }); });
	cf(q.cruiseRefresh, (f, o) => { f.b += o.battleAdd; f.t = o.startTimeTS; });
	cf(q.cruiseFleetUnits, (f, o) => { Object.assign(f, { u: o.u, c: o.c, r: o.r }); });
	cf(q.cruiseFleetScore, (f, o) => { f.r = o.r; });
	if (q.cruisePreparePVE) upsert(d.cruiseEnemies, { id: q.cruisePreparePVE.id, mode: q.cruisePreparePVE.mode, pve: q.cruisePreparePVE.pve });
	if (q.cruiseEnemyClear) upsert(d.cruiseEnemies, { id: q.cruiseEnemyClear.id, mode: '' });

	// cruise PVP records
	if (q.pvpRecordResultSet) {
		const r = pvpRecord(q.pvpRecordResultSet.pvpRecordId);
		if (r) Object.assign(r, { result: q.pvpRecordResultSet.result, readState: READ.NEW, readStateOpp: READ.NOTICE });
	}
	asArray(q.recordIds).forEach(id => { const r = pvpRecord(id); if (r) r.readStateOpp = READ.NEW; });
	const pvpRead = msg === 'cruisePVPRecords.delete' ? READ.DELETE : READ.NORMAL;
	asArray(q.offenceRecordIds).forEach(id => { const r = pvpRecord(id); if (r) r.readState = pvpRead; });
	asArray(q.defenceRecordIds).forEach(id => { const r = pvpRecord(id); if (r) r.readStateOpp = pvpRead; });

	// mails
	const mail = id => byKey(user.mails, 'id', id);
	if (msg === 'mails.open') { const m = mail(q.mailId); if (m) m.open = true; }
	if (msg === 'mails.claim') { const m = mail(q.mailId); if (m) { m.claim = true; m.open = true; } }
	if (msg === 'mails.delete') remove(user.mails, q.mailId);
	if (msg === 'mails.claimAll') asArray(q.mailIds).forEach(id => { const m = mail(id); if (m) { m.claim = true; m.open = true; } });
	if (msg === 'mails.deleteAll') asArray(q.mailIds).forEach(id => remove(user.mails, id));
}

// Cruise PVP: another player's fleet at sea, or none.
function preparePVP(user, q) {
	const o = q.cruisePreparePVP;
	for (const other of users.values()) {
		if (other === user) continue;
		const f = other.data.cruiseFleets.find(x => x.l > 0 && x.t);
		if (!f) continue;
		const pvp = pvpData(other, f);
		upsert(user.data.cruiseEnemies, { id: o.id, mode: 'PVP', pvp });
		return { code: CODE.OK, data: { pvp } };
	}
	return { code: CODE.NO_PVP_ENEMY };
}

function battlePlayStart(user, q) {
	applyChanges(user, 'cruiseFleets.battlePlayStart', q);
	const add = q.cruisePVPRecordAdd;
	if (!add) return {};
	const enemy = byKey(user.data.cruiseEnemies, 'id', add.id);
	const opp = enemy && enemy.pvp;
	const f = fleet(user.data, add.id);
	const record = {
		id: String(nextRecordId++),
		userId: user.id,
		fleetId: add.id,
		userIdOpp: add.enemyUserId,
		fleetIdOpp: opp && opp.cruiseFleets[0] ? opp.cruiseFleets[0].id : 0,
		timeTS: ts(),
		fleetData: pvpData(user, f),
		fleetDataOpp: opp || {},
		pvpType: '',
		result: 0,
		readState: READ.NORMAL,
		readStateOpp: READ.NORMAL,
	};
	(user.pvpRecords = user.pvpRecords || []).push(record);
	upsert(user.data.cruiseEnemies, { id: add.id, mode: '' });
	return { pvpRecordId: record.id };
}

// ---- the message catalogue ----------------------------------------------------------------------
// Messages that need no session token.
const OPEN = {
	'helper.version': () => ({ version: VERSION }),
	'user.newGuest': q => {
		const u = newUser({ deviceId: q.deviceId });
		u.nickName = (q.guestPrefix || '') + u.id;
		return session(u);
	},
	'user.newRegister': q => {
		if (findRegistered(q.phoneNumber, q.email, null)) return { code: CODE.USER_EXISTS };
		return session(newUser({
			deviceId: q.deviceId, password: q.password, isRegister: true, registerTS: ts(),
			nickName: q.nickName, phoneNumber: q.phoneNumber, email: q.email,
		}));
	},
	'user.register': q => {
		const u = users.get(q.id);
		if (!u) return { code: CODE.NO_USER };
		if (findRegistered(q.phoneNumber, q.email, u)) return { code: CODE.USER_EXISTS };
		Object.assign(u, {
			password: q.password, isRegister: true, registerTS: ts(),
			nickName: q.nickName, phoneNumber: q.phoneNumber, email: q.email,
		});
		return session(u);
	},
	'user.signIn': q => {
		const u = findRegistered(q.phoneNumber, q.email, null);
		if (!u) return { code: CODE.NO_USER };
		if (u.password !== q.password) return { code: CODE.PASSWORD };
		return session(u);
	},
	'user.login': q => {
		const u = users.get(q.id);
		if (!u) return { code: CODE.NO_USER };
		if (u.password !== q.password) return { code: CODE.PASSWORD };
		u.loginTS = ts();
		const s = session(u, true);
		return {
			id: s.id, password: s.password, token: s.token,
			isRegister: u.isRegister, nickName: u.nickName, phoneNumber: u.phoneNumber, email: u.email,
			loginTimestamp: u.loginTS, onlineTimestamp: u.onlineTS,
			createTimestamp: u.createTS, registerTimestamp: u.registerTS,
		};
	},
};

// Fire-and-forget notices (no reply).
const NOTICE = {
	'user.logout': q => { const u = users.get(q.id); if (u) u.onlineTS = ts(); },
	'helper.bug': q => console.log('helper.bug [' + q.id + '] ' + q.type + ': ' + q.msg),
	'helper.tamper': q => console.log('helper.tamper [' + q.id + '] ' + q.dataType + ': ' + q.msg),
};

// Messages of a logged-in user.
const USER = {
	'common.heart': u => ({
		time: ts(),
		newMailCount: u.mails.filter(m => !m.open || (m.attachments.length > 0 && !m.claim)).length,
		pvpDefenceNoticeCount: pvpRecordsOf(u, true).length,
	}),
	'userData.pullBattleCheck': (u, q) => {
		const d = u.data;
		return Object.assign(pull(u, ['playerBase', 'talentTech']), {
			genericUnits: d.genericUnits.filter(x => asArray(q.unitNames).includes(x.n)),
			parts: d.parts.filter(x => asArray(q.partIds).includes(x.id)),
			customUnits: d.customUnits.filter(x => asArray(q.customUnitIds).includes(x.id)),
		});
	},
	'userData.pullCruiseFleet': (u, q) => {
		const target = users.get(q.targetId);
		const f = target && fleet(target.data, q.cruiseFleetId);
		return f ? { pvp: pvpData(target, f) } : { code: CODE.NO_PVP_ENEMY };
	},
	'account.pull': u => pull(u, ['account']),
	'genericUnits.pull': u => pull(u, ['genericUnits']),
	'parts.pull': u => pull(u, ['parts']),
	'customUnits.pull': u => pull(u, ['customUnits']),
	'topUp.pull': u => pull(u, ['topUp']),
	'mails.get': u => ({ mails: u.mails }),
	// Test-only (the client never sends it): puts a mail into the user's mailbox, as the game's staff would.
	'test.mailAdd': (u, q) => {
		const m = Object.assign({ type: 9, sendTimeTS: ts(), expirationTimeTS: '', sender: '', senderId: '0', attachments: [] },
			q.mail, { id: newId(), claim: false, open: false });
		u.mails.push(m);
		return { mailId: m.id };
	},
	'cruisePVPRecords.get': u => ({ cruisePVPRecords: pvpRecordsOf(u, false) }),
	'cruisePVPRecords.getDefenceNotice': u => ({ cruisePVPRecords: pvpRecordsOf(u, true) }),
	'cruiseEnemies.preparePVP': preparePVP,
	'cruiseFleets.battlePlayStart': battlePlayStart,
	// The order of a billing product; purchaseId is the store's product id the client asks billing for.
	'order.create': (u, q) => {
		const purchaseId = storeProductId(q.productName);
		if (!purchaseId) return { code: CODE.ERROR };
		const orderId = newId();
		u.orders[orderId] = { productName: q.productName, finished: false };
		return { orderId, purchaseId };
	},
	'order.clientFinish': (u, q) => {
		const order = u.orders[q.orderId];
		if (!order) return { code: CODE.ERROR };
		order.finished = true;
		order.paySucc = q.paySucc;
		return pull(u, ['topUp']);
	},
};
ALL_PULL.forEach((keys, i) => { USER['userData.allPull' + (i + 1)] = u => pull(u, keys); });

// Messages that only carry changes: answered with success once stored.
[
	'mission.complete', 'mission.fail', 'mission.fastFight', 'mission.doubleReward',
	'playerInfo.fuelCost', 'playerInfo.fuelAdd', 'playerInfo.fuelRefresh',
	'playerBase.levelUp', 'playerBase.expAdd',
	'account.tokenToMoney', 'account.moneyToToken',
	'genericUnits.unlock', 'genericUnits.levelUp', 'genericUnits.driverAddAndInstall', 'genericUnits.driverRecreate',
	'genericUnits.driverLevelUp', 'genericUnits.driverUninstallAndRemove', 'genericUnits.driverSlotUnlock',
	'parts.levelUp', 'parts.sell',
	'customUnits.add', 'customUnits.remove', 'customUnits.pushSub', 'customUnits.push', 'customUnits.resetSPAdd',
	'fleetInUse.push', 'talentTech.push', 'talentTech.reset',
	'shop.gameBuy', 'shop.chest', 'shop.account', 'shop.item', 'shop.part', 'shop.blueprint',
	'shopRecords.push', 'shopRecords.pushOne', 'shopRecords.new',
	'dailyQuests.progress', 'dailyQuests.claim', 'dailyQuests.progressRewardClaim', 'dailyQuests.reset',
	'randomQuests.progress', 'randomQuests.claim', 'randomQuests.refresh', 'quest.claimMajor',
	'playerStates.new', 'playerStates.setStrOne', 'playerStates.setIntOne', 'playerStates.setValue', 'playerStates.setValueOne',
	'mails.open', 'mails.claim', 'mails.claimAll', 'mails.delete', 'mails.deleteAll',
	'settlement.collect', 'playerItems.init', 'dataSlots.set',
	'cruiseFleets.unlock', 'cruiseFleets.sail', 'cruiseFleets.return', 'cruiseFleets.giveUp', 'cruiseFleets.refresh',
	'cruiseFleets.battlePlayReset', 'cruiseFleets.pushOneUnits', 'cruiseFleets.pushOneScore',
	'cruiseEnemies.preparePVE', 'cruiseEnemies.clear',
	'cruisePVPRecords.delete', 'cruisePVPRecords.defenceNoticeAck', 'cruisePVPRecords.newRead',
].forEach(msg => { USER[msg] = (u, q) => { applyChanges(u, msg, q); return {}; }; });

function answer(msg, q) {
	if (typeof q !== 'object' || q === null) return { code: CODE.ERROR };
	if (q.v !== VERSION) return { code: CODE.VERSION };
	if (OPEN[msg]) return OPEN[msg](q);
	if (!USER[msg]) return { code: CODE.ERROR };
	const u = sessions.get(q.token);
	if (!u || u.id !== q.id) return { code: CODE.TOKEN };
	u.onlineTS = ts();
	return USER[msg](u, q);
}

function reply(res) {
	if (typeof res.code === 'number') return { code: res.code, data: res.data || {} };
	return { code: CODE.OK, data: res };
}

const port = parseInt(process.argv[2] || '0', 10);
const httpServer = http.createServer((req, res) => {
	const url = new URL(req.url, 'http://localhost');
	const file = path.join(URDATA, decodeURIComponent(url.pathname.replace(/^\/urdata\//, '')));
	if (req.method !== 'GET' || !url.pathname.startsWith('/urdata/') || !file.startsWith(URDATA + path.sep)) {
		res.writeHead(404);
		res.end();
		return;
	}
	fs.readFile(file, (err, data) => {
		res.writeHead(err ? 404 : 200);
		res.end(err ? undefined : data);
	});
});
const io = new Server(httpServer);

io.on('connection', socket => {
	socket.onAny((msg, q, ack) => {
		if (typeof ack !== 'function') {
			if (NOTICE[msg] && q) NOTICE[msg](q);
			return;
		}
		let res;
		try {
			res = reply(answer(msg, q));
		} catch (e) {
			console.log('error in ' + msg + ': ' + e.stack);
			res = { code: CODE.ERROR, data: {} };
		}
		ack(res);
	});
});

httpServer.listen(port, '127.0.0.1', () => {
	console.log('listening ' + httpServer.address().port);
});
