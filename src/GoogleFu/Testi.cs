/*
 * Holds a fixed table of 604 interface texts, each row built from six strings and found only by
 * its position in a list. Each member of the rowIds enum has an integer value that is the index of
 * its row. The private constructor appends rows in that same order, and rowNames spells the same
 * keys as strings in the same order. Callers reach the single instance through Instance, which
 * builds the table on first use through a nested holder class, then call GetRow with an enum
 * member or its name. Every lookup is a plain list index, so the three sequences must stay aligned
 * entry for entry.
 */
namespace GoogleFu {
/// <summary>
/// A Data container.  Can only be instantiated privately from within.
/// </summary>
public sealed class Testi {

    /// <summary>
    /// Enumerates the row keys that can be used to fetch data.
    /// </summary>
    public enum rowIds {
        /// <summary>
        /// LOGIN_CON_FACEBOOK is 0, and each later member is one more than the member above it,
        /// because no member is given an explicit value. GetRow turns a member straight into a list
        /// index, so the first Rows.Add in the constructor answers this key. Inserting a member
        /// anywhere raises every value below it by one, and each of those keys then reads the row
        /// meant for the member above it, unless a row is inserted at the same place.
        /// </summary>
        LOGIN_CON_FACEBOOK,
        LOGIN_CON_CALNEZA,
        REGISTRATI_A_CALNEZA,
        PROCEDI_OFFLINE,
        /// <summary>
        /// CREDITI_CON_FACEBOOK is 4, and the row at index 4 carries the texts "RIMOSSO" and
        /// "DELETED". The key still owns that slot. Removing the member together with its row would
        /// move every later key down by one and change any integer value already stored elsewhere.
        /// </summary>
        CREDITI_CON_FACEBOOK,
        /// <summary>
        /// USERNAME is 5, so GetRow(rowIds.USERNAME), GetRow("USERNAME") and GetRow("5") all read
        /// Rows[5]. The string overload accepts numeric text because Enum.Parse does.
        /// </summary>
        USERNAME,
        PASSWORD,
        EMAIL,
        /// <summary>
        /// LOGIN is 8 and LOGIN_CAPS is 9. The two are separate keys with separate rows, so
        /// changing the text of one does not touch the other.
        /// </summary>
        LOGIN,
        LOGIN_CAPS,
        REGISTRAZIONE_CAPS,
        REGISTRATI,
        SCEGLI_NICK_CAPS,
        AVANTI,
        CONTROLLO_DATI,
        MAIL_CONFERMA_INVIATA,
        /// <summary>
        /// NUOVA_PARTITA is 16. HEADER_MENU_NUOVA_PARTITA further down is 565, a different row with
        /// different casing, so the two cannot stand in for each other.
        /// </summary>
        NUOVA_PARTITA,
        /// <summary>
        /// MESSAGGIO_BENVENUTO is 17, and both of its texts hold one {0} placeholder. If the text
        /// is passed to string.Format, one argument is needed, and a text with a higher placeholder
        /// than the arguments supplied raises FormatException.
        /// </summary>
        MESSAGGIO_BENVENUTO,
        GIOCA_CON_FACEBOOK,
        GIOCA_CON_CALNEZA,
        GIOCA_CON_RANDOM,
        CERCA_UTENTE,
        OFFLINE_CAPS,
        ALLENAMENTO,
        PASS_AND_PLAY,
        NOME_DEI_GIOCATORI_CAPS,
        /// <summary>
        /// PLAYER_1 is 26 and PLAYER_2 is 27, so player number p maps to PLAYER_1 + (p - 1) only
        /// for p equal to 1 or 2. For p = 3 that sum gives 28, which is GIOCA.
        /// </summary>
        PLAYER_1,
        PLAYER_2,
        GIOCA,
        GIOCA_CAPS,
        INVITA_CAPS,
        DA_ACCETTARE_CAPS,
        IN_ATTESA_CAPS,
        IN_CORSO_CAPS,
        /// <summary>
        /// TOCCA_A_TE is 34 and TOCCA_A_LUI is 35. USER_TOCCA_A_TE, at 57, is a third turn text
        /// whose row carries a {0} placeholder, unlike these two.
        /// </summary>
        TOCCA_A_TE,
        TOCCA_A_LUI,
        CONCLUSE_CAPS,
        SFIDA_VINTA,
        SFIDA_PERSA,
        ALLENAMENTO_CAPS,
        /// <summary>
        /// DOMANDA_ELIMINA_ALLENAMENTO through DOMANDA_ABBANDONA_SFIDA_NO_NAME are 40 to 45. Only
        /// 42, 43 and 44 carry a {0} placeholder. Code that formats one of these questions with a
        /// name has to pick from those three.
        /// </summary>
        DOMANDA_ELIMINA_ALLENAMENTO,
        DOMANDA_RIMUOVI_SFIDA,
        DOMANDA_RIFIUTA_SFIDA,
        DOMANDA_ABBANDONA_SFIDA,
        DOMANDA_ELIMINA_SFIDA,
        DOMANDA_ABBANDONA_SFIDA_NO_NAME,
        /// <summary>
        /// NUMERO_CREDITI is 46. Its texts hold one {0} placeholder, to be filled with the amount
        /// shown.
        /// </summary>
        NUMERO_CREDITI,
        ABBASSA_PER_AGGIORNARE,
        RILASCIA_PER_AGGIORNARE,
        DOMANDA_INVITO_SFIDA,
        UTENTI_TROVATI_CAPS,
        /// <summary>
        /// DN_BONUS, DE_BONUS and TN_BONUS are 51, 52 and 53. Their order here (DN, DE, TN) is
        /// fixed by position, not by the letters.
        /// </summary>
        DN_BONUS,
        DE_BONUS,
        TN_BONUS,
        GIOCATA_INFO,
        DA_GIOCARE_INFO,
        ELIMINA_CAPS,
        USER_TOCCA_A_TE,
        HA_VINTO_CAPS,
        PAREGGIO_CAPS,
        TEMPO,
        PUNTI,
        TOCCA_PER_CONTINUARE_CAPS,
        /// <summary>
        /// RIASSUNTO_MATCH is 63. It is separate from RIASSUNTO_ROUND_1 to RIASSUNTO_ROUND_3, which
        /// sit at 586 to 588 near the end of the enum.
        /// </summary>
        RIASSUNTO_MATCH,
        COMBINAZIONI_TROVATE,
        COMBO_MASSIMA,
        COMBINAZIONE_PIU_LUNGA,
        /// <summary>
        /// TOTALE_CAPS is 67 and TOTALE_LOWER is 68. They are two rows that differ only in casing.
        /// </summary>
        TOTALE_CAPS,
        TOTALE_LOWER,
        BOTTONE_MENU,
        BOTTONE_CONTINUA,
        BOTTONE_ABBANDONA,
        BOTTONE_CANCELLA,
        TUO_PUNTEGGIO_LEADERBOARD_CAPS,
        /// <summary>
        /// MONDO_CAPS through CLASSIFICA_AMICI_CAPS are 74 to 77. Rows 76 and 77 carry identical
        /// texts, but each is still its own key, so edits must be made to both rows.
        /// </summary>
        MONDO_CAPS,
        AMICI_CAPS,
        CLASSIFICA_MONDIALE_CAPS,
        CLASSIFICA_AMICI_CAPS,
        /// <summary>
        /// NOME_ACHI_0 is 78, and the 36 names run without a gap, so achievement n maps to
        /// NOME_ACHI_0 + n = 78 + n for n from 0 to 35. For example, achievement 7 reads Rows[85].
        /// For n = 36 the sum gives 114, which is DESC_ACHI_0, not a name.
        /// </summary>
        NOME_ACHI_0,
        NOME_ACHI_1,
        NOME_ACHI_2,
        NOME_ACHI_3,
        NOME_ACHI_4,
        NOME_ACHI_5,
        NOME_ACHI_6,
        NOME_ACHI_7,
        NOME_ACHI_8,
        NOME_ACHI_9,
        NOME_ACHI_10,
        NOME_ACHI_11,
        NOME_ACHI_12,
        NOME_ACHI_13,
        NOME_ACHI_14,
        NOME_ACHI_15,
        NOME_ACHI_16,
        NOME_ACHI_17,
        NOME_ACHI_18,
        NOME_ACHI_19,
        NOME_ACHI_20,
        NOME_ACHI_21,
        NOME_ACHI_22,
        NOME_ACHI_23,
        NOME_ACHI_24,
        NOME_ACHI_25,
        NOME_ACHI_26,
        NOME_ACHI_27,
        NOME_ACHI_28,
        NOME_ACHI_29,
        NOME_ACHI_30,
        NOME_ACHI_31,
        NOME_ACHI_32,
        NOME_ACHI_33,
        NOME_ACHI_34,
        /// <summary>
        /// NOME_ACHI_35 is 113, the last name. The description run starts right after it.
        /// </summary>
        NOME_ACHI_35,
        /// <summary>
        /// DESC_ACHI_0 is 114, exactly 36 past NOME_ACHI_0. So DESC_ACHI_n = NOME_ACHI_n + 36 for n
        /// from 0 to 35. For achievement 7 that is 85 + 36 = 121.
        /// </summary>
        DESC_ACHI_0,
        DESC_ACHI_1,
        DESC_ACHI_2,
        DESC_ACHI_3,
        DESC_ACHI_4,
        DESC_ACHI_5,
        DESC_ACHI_6,
        DESC_ACHI_7,
        DESC_ACHI_8,
        DESC_ACHI_9,
        DESC_ACHI_10,
        DESC_ACHI_11,
        DESC_ACHI_12,
        DESC_ACHI_13,
        DESC_ACHI_14,
        DESC_ACHI_15,
        DESC_ACHI_16,
        DESC_ACHI_17,
        DESC_ACHI_18,
        DESC_ACHI_19,
        DESC_ACHI_20,
        DESC_ACHI_21,
        DESC_ACHI_22,
        DESC_ACHI_23,
        DESC_ACHI_24,
        DESC_ACHI_25,
        DESC_ACHI_26,
        DESC_ACHI_27,
        DESC_ACHI_28,
        DESC_ACHI_29,
        DESC_ACHI_30,
        DESC_ACHI_31,
        DESC_ACHI_32,
        DESC_ACHI_33,
        DESC_ACHI_34,
        /// <summary>
        /// DESC_ACHI_35 is 149. The next three keys and the eight STAT keys separate it from the
        /// unlocked descriptions.
        /// </summary>
        DESC_ACHI_35,
        /// <summary>
        /// REGISTRATION_MAIL_REQUIREMENT is 150. The members from here to STAT_7 (150 to 160) are
        /// the 11 keys that push the unlocked descriptions 11 places past a simple continuation.
        /// </summary>
        REGISTRATION_MAIL_REQUIREMENT,
        REGISTRATION_ERROR_USERNAME_USED,
        /// <summary>
        /// LOADING_LABEL is 152. Its row has the same texts as CONTROLLO_DATI (14) and
        /// LOADING_REGISTRATION (199), yet each key reads only its own row.
        /// </summary>
        LOADING_LABEL,
        /// <summary>
        /// STAT_0 is 153 and STAT_7 is 160, so statistic k maps to STAT_0 + k only for k from 0 to
        /// 7. For k = 8 the sum reaches DESC_ACHI_0_UNLOCKED.
        /// </summary>
        STAT_0,
        STAT_1,
        STAT_2,
        STAT_3,
        STAT_4,
        STAT_5,
        STAT_6,
        STAT_7,
        /// <summary>
        /// DESC_ACHI_0_UNLOCKED is 161, which is DESC_ACHI_0 + 47 and NOME_ACHI_0 + 83. For
        /// achievement 7 the three keys are 85, 121 and 168, and each offset is fixed for n from 0
        /// to 35.
        /// </summary>
        DESC_ACHI_0_UNLOCKED,
        DESC_ACHI_1_UNLOCKED,
        DESC_ACHI_2_UNLOCKED,
        DESC_ACHI_3_UNLOCKED,
        DESC_ACHI_4_UNLOCKED,
        DESC_ACHI_5_UNLOCKED,
        DESC_ACHI_6_UNLOCKED,
        DESC_ACHI_7_UNLOCKED,
        DESC_ACHI_8_UNLOCKED,
        DESC_ACHI_9_UNLOCKED,
        DESC_ACHI_10_UNLOCKED,
        DESC_ACHI_11_UNLOCKED,
        DESC_ACHI_12_UNLOCKED,
        DESC_ACHI_13_UNLOCKED,
        DESC_ACHI_14_UNLOCKED,
        DESC_ACHI_15_UNLOCKED,
        DESC_ACHI_16_UNLOCKED,
        DESC_ACHI_17_UNLOCKED,
        DESC_ACHI_18_UNLOCKED,
        DESC_ACHI_19_UNLOCKED,
        DESC_ACHI_20_UNLOCKED,
        DESC_ACHI_21_UNLOCKED,
        DESC_ACHI_22_UNLOCKED,
        DESC_ACHI_23_UNLOCKED,
        DESC_ACHI_24_UNLOCKED,
        DESC_ACHI_25_UNLOCKED,
        DESC_ACHI_26_UNLOCKED,
        DESC_ACHI_27_UNLOCKED,
        DESC_ACHI_28_UNLOCKED,
        DESC_ACHI_29_UNLOCKED,
        DESC_ACHI_30_UNLOCKED,
        DESC_ACHI_31_UNLOCKED,
        DESC_ACHI_32_UNLOCKED,
        DESC_ACHI_33_UNLOCKED,
        DESC_ACHI_34_UNLOCKED,
        /// <summary>
        /// DESC_ACHI_35_UNLOCKED is 196, the last of the 36 unlocked descriptions.
        /// </summary>
        DESC_ACHI_35_UNLOCKED,
        /// <summary>
        /// LOGIN_ERROR is 197. From here the keys are single texts rather than numbered runs.
        /// </summary>
        LOGIN_ERROR,
        PRIVACY_INFO_LABEL,
        LOADING_REGISTRATION,
        REGISTRATION_COMPLETE,
        SETTINGS_CAPS,
        SHOP_CAPS,
        INFO_CAPS,
        SETTINGS_ACCOUNT,
        SETTINGS_AUDIO,
        SETTINGS_AUDIO_ON,
        SETTINGS_AUDIO_OFF,
        SETTINGS_SHOP,
        SETTINGS_MAIN_LABEL,
        SETTINGS_HELP_LABEL,
        SETTINGS_TUTORIAL,
        SETTINGS_CREDITS,
        SETTINGS_ACCOUNT_MAINLABEL,
        SETTINGS_ACCOUNT_CHANGE_PSW_LABEL,
        SETTINGS_ACCOUNT_CHANGE_PSW_HINT1,
        SETTINGS_ACCOUNT_CHANGE_PSW_HINT2,
        SETTINGS_ACCOUNT_AVATAR_LABEL,
        SETTINGS_ACCOUNT_AVATAR_BUTTON,
        SETTINGS_ACCOUNT_THEME_LABEL,
        SETTINGS_ACCOUNT_THEME_BUTTON,
        SETTINGS_ACCOUNT_LOGOUT,
        SETTINGS_ACCOUNT_SAVE,
        SETTINGS_ACCOUNT_LOGOUT_CONFIRM,
        /// <summary>
        /// GENERAL_CONFIRM is 224 and GENERAL_DENY is 225. SI and NO at 342 and 343 have similar
        /// texts but are different rows, so changing one pair leaves the other unchanged.
        /// </summary>
        GENERAL_CONFIRM,
        GENERAL_DENY,
        SETTINGS_THEME_CHOOSE_BUTTON,
        SETTINGS_ACCOUNT_SAVE_CONFIRMATION,
        SETTINGS_ACCOUNT_SAVE_REQUEST,
        SETTINGS_FB_ACCOUNT_AVATAR_LABEL,
        SETTINGS_FB_ACCOUNT_AVATAR_BUTTON,
        SETTINGS_FB_ACCOUNT_FACEBOOK,
        UNLOCK_FACEBOOK_FROM_CALNEZA,
        /// <summary>
        /// TUTORIAL_GAMEPLAY through TUTORIAL_FRIENDS are 233 to 237. TUTORIAL_GAMEPLAY + k gives
        /// the k-th of these five texts only for k from 0 to 4.
        /// </summary>
        TUTORIAL_GAMEPLAY,
        TUTORIAL_UI,
        TUTORIAL_BONUS,
        TUTORIAL_ENDROUND,
        TUTORIAL_FRIENDS,
        GAMES_STATS,
        /// <summary>
        /// SHOP_TAB_USE is 239 and SHOP_TAB_BUY is 240.
        /// </summary>
        SHOP_TAB_USE,
        SHOP_TAB_BUY,
        SHOP_CATEGORY_FREE,
        SHOP_CATEGORY_PAY,
        SHOP_ITEM_THEME,
        SHOP_ITEM_AVATAR,
        SHOP_ITEM_STATS,
        SHOP_ITEM_PASSPLAY,
        /// <summary>
        /// SHOP_THEME_CONFIRM through SHOP_PNP_POSITIVEFEED are 247 to 254, in pairs of CONFIRM
        /// then POSITIVEFEED. So SHOP_THEME_CONFIRM + 2k is the k-th confirm and + 2k + 1 its
        /// feedback, for k from 0 to 3. The confirms at 247 and 249 take two placeholders, {0} and
        /// {1}, and those at 251 and 253 take none.
        /// </summary>
        SHOP_THEME_CONFIRM,
        SHOP_THEME_POSITIVEFEED,
        SHOP_AVATAR_CONFIRM,
        SHOP_AVATAR_POSITIVEFEED,
        SHOP_STATS_CONFIRM,
        SHOP_STATS_POSITIVEFEED,
        SHOP_PNP_CONFIRM,
        SHOP_PNP_POSITIVEFEED,
        SHOP_FREE_VIDEO,
        APP_EVALUATION,
        SHOP_COINS_FEEDBACK,
        /// <summary>
        /// SHOP_COINS_REQUEST is 258, the last key before the credits run, which starts with
        /// PRODUCER at 259.
        /// </summary>
        SHOP_COINS_REQUEST,
        /// <summary>
        /// From here to CALNEZA_CREATIVAMENTE the members are credits keys, with the role first
        /// and its numbered entries after it. The numbering suffixes do not imply adjacency.
        /// UN_IDEA_DI_0 comes after COORDINATI_DA. QA_1, QA_2, GENERAL_MANAGER, GENERAL_MANAGER_0,
        /// UN_IDEA_DI_2 and INTERACTION_DESIGNER_1 are declared much further down. So the credits
        /// cannot be read as one contiguous block of values.
        /// </summary>
        PRODUCER,
        /// <summary>
        /// PRODUCER_0 is 260, one after PRODUCER at 259. In the credits, a role key comes first and
        /// its entries follow directly.
        /// </summary>
        PRODUCER_0,
        /// <summary>
        /// PRODUCER_999 is 261, which is PRODUCER + 2. The numeric suffix is part of the name only
        /// and does not give an offset from the role key. EXECUTIVE_PRODUCER_999 is likewise
        /// EXECUTIVE_PRODUCER + 2, which is 266.
        /// </summary>
        PRODUCER_999,
        ACCOUNT_EXECUTIVE,
        ACCOUNT_EXECUTIVE_0,
        EXECUTIVE_PRODUCER,
        EXECUTIVE_PRODUCER_0,
        EXECUTIVE_PRODUCER_999,
        LINE_MANAGER_GAME,
        LINE_MANAGER_GAME_0,
        ART_DIRECTOR,
        ART_DIRECTOR_0,
        VISUAL_DESIGNER,
        VISUAL_DESIGNER_0,
        LEAD_INTERACTION_DESIGNER,
        LEAD_INTERACTION_DESIGNER_0,
        /// <summary>
        /// INTERACTION_DESIGNER is 275 and INTERACTION_DESIGNER_0 is 276. INTERACTION_DESIGNER_1 is
        /// not 277; it is 578, far below. So entries of this role cannot be reached by counting up
        /// from the role key.
        /// </summary>
        INTERACTION_DESIGNER,
        INTERACTION_DESIGNER_0,
        LEAD_SOFTWARE_PROGRAMMER,
        LEAD_SOFTWARE_PROGRAMMER_0,
        /// <summary>
        /// SOFWARE_PROGRAMMER, spelled as it stands, is 279. Its two entries follow at 280 and 281,
        /// and a lookup by string has to use this exact spelling because Enum.Parse matches names
        /// exactly.
        /// </summary>
        SOFWARE_PROGRAMMER,
        SOFWARE_PROGRAMMER_0,
        SOFWARE_PROGRAMMER_1,
        SERVER_PROGRAMMER,
        SERVER_PROGRAMMER_0,
        SERVER_PROGRAMMER_1,
        COPYWRITER,
        COPYWRITER_0,
        SOUND_DESIGNER,
        SOUND_DESIGNER_0,
        /// <summary>
        /// QA is 289 and QA_0 is 290. QA_1 is 392 and QA_2 is 460, so the four QA keys fall in
        /// three separate places.
        /// </summary>
        QA,
        QA_0,
        MARKETING_COMMUNICATION,
        MARKETING_COMMUNICATION_0,
        FINANCE_ADMINISTRATIVE,
        FINANCE_ADMINISTRATIVE_0,
        SPECIAL_THANKS,
        SPECIAL_THANKS_0,
        SPECIAL_THANKS_1,
        SPECIAL_THANKS_2,
        GUEST_STARS,
        GUEST_STARS_0,
        GUEST_STARS_1,
        GUEST_STARS_2,
        GUEST_STARS_3,
        /// <summary>
        /// UN_IDEA_DI is 304 and COORDINATI_DA is 305. The two role keys come first, followed by
        /// UN_IDEA_DI_0 (306), UN_IDEA_DI_1 (307) and COORDINATI_DA_0 (308), so UN_IDEA_DI_1 is not
        /// UN_IDEA_DI + 1.
        /// </summary>
        UN_IDEA_DI,
        COORDINATI_DA,
        /// <summary>
        /// UN_IDEA_DI_0 is 306. The third entry of this role, UN_IDEA_DI_2, is 488, so a loop over
        /// UN_IDEA_DI_0 + i for i from 0 to 2 would read COORDINATI_DA_0 as its last item.
        /// </summary>
        UN_IDEA_DI_0,
        UN_IDEA_DI_1,
        COORDINATI_DA_0,
        /// <summary>
        /// This member is 309, which closes the credits run that started at PRODUCER (259), 51 keys
        /// in all.
        /// </summary>
        CALNEZA_CREATIVAMENTE,
        /// <summary>
        /// AIUTO is 310. Its texts carry three placeholders, {0}, {1} and {2}, so string.Format on
        /// them needs three arguments.
        /// </summary>
        AIUTO,
        STATISTICHE_CAPS,
        RIVINCITA_CAPS,
        CREDITS_RATING,
        AGGIUNGI_AGLI_AMICI_CAPS,
        BLOCCA_UTENTE_CAPS,
        SBLOCCA_UTENTE_CAPS,
        FACEBOOK_CAPS,
        POPUP_VOTA_TITOLO,
        POPUP_VOTA_ADESSO,
        POPUP_VOTA_DOPO,
        POPUP_VOTA_MAI,
        /// <summary>
        /// POPUP_LOGGA_FB_DOMANDA, _SI and _NO are 322 to 324. POPUP_LOGGA_DOMANDA, _SI and _NO are
        /// 325 to 327. The second triple is the first plus 3, member for member.
        /// </summary>
        POPUP_LOGGA_FB_DOMANDA,
        POPUP_LOGGA_FB_SI,
        POPUP_LOGGA_FB_NO,
        POPUP_LOGGA_DOMANDA,
        POPUP_LOGGA_SI,
        POPUP_LOGGA_NO,
        /// <summary>
        /// POPUP_STATISTICHE through POPUP_STATISTICHE_ANNULLA are 328 to 332. The first of them
        /// takes a {0} placeholder. POPUP_STATISTICHE_GENERAL at 579 is a separate key without one.
        /// </summary>
        POPUP_STATISTICHE,
        POPUP_STATISTICHE_COMPRA,
        POPUP_STATISTICHE_VIDEO,
        POPUP_STATISTICHE_RISCATTA,
        POPUP_STATISTICHE_ANNULLA,
        MONETE_NON_SUFFICIENTI,
        ACQUISTO_NON_RISULTA,
        FRIEND_REQUEST,
        NOTIFICHE_CAPS,
        NOTIFICHE_TITOLO,
        RICHIESTE_AMICIZIA_CAPS,
        ACCETTA_AMICIZIA_CAPS,
        ACCETTA_AMICIZIA_DOMANDA,
        RIFIUTA_AMICIZIA_DOMANDA,
        /// <summary>
        /// SI is 342 and NO is 343, which is distinct from GENERAL_CONFIRM and GENERAL_DENY.
        /// </summary>
        SI,
        NO,
        COMPRA_PASS_AND_PLAY,
        /// <summary>
        /// base_RGBA32, famous_RGBA32 and flag_RGBA32 are 345 to 347. Their descriptions follow as
        /// a block at 348 to 350, so here a pack's _DESC key is its name key + 3.
        /// </summary>
        base_RGBA32,
        famous_RGBA32,
        flag_RGBA32,
        /// <summary>
        /// base_RGBA32_DESC is 348. The rule "name + 3" holds only for base, famous and flag.
        /// animal_RGBA32 (495) has its _DESC directly after it, at 496.
        /// </summary>
        base_RGBA32_DESC,
        famous_RGBA32_DESC,
        flag_RGBA32_DESC,
        SHOP_TEMI,
        SHOP_AVATAR,
        SHOP_STATISTICHE,
        SHOP_PASSANDPLAY,
        PROFILO_SCELTA_AVATAR_CAPS,
        PROFILO_SCEGLI_AVATAR,
        DISCONNETTI_ACCOUNT,
        SALVA_MODIFICHE,
        NUOVA_PASSWORD,
        RIPETI_PASSWORD,
        MODIFICA_PASSWORD_CAPS,
        AVATAR_FACEBOOK_CAPS,
        USA_AVATAR_FACEBOOK,
        POLICY_FACEBOOK_CAPS,
        INFO_PRIVACY_FACEBOOK,
        MESSAGGIO_NON_SALVARE,
        SALVATAGGIO,
        IMPOSTAZIONI_SALVATE,
        SCELTA_TEMA_CAPS,
        SCEGLI_TEMA,
        LOGOUT_CAPS,
        DISCONNETTI_CALNEZA,
        PASSWORD_DIVERSE,
        IMPOSTAZIONI_NON_SALVATE,
        RIVINCITA_BUTTON,
        STATISTICHE_BUTTON,
        USA,
        OTTIENI,
        POPUP_SALVA,
        POPUP_ACQUISTO,
        POPUP_VALIDO_ACQUISTO,
        NESSUNA_RICHIESTA_AMICIZIA,
        NOT_ENOUGH_MONEY,
        SOMETHING_WRONG,
        MAIL_REGISTRAZIONE_OBJ,
        MAIL_REGISTRAZIONE_BODY,
        REGISTRAZIONE_WEB_OK,
        REGISTRAZIONE_WEB_DUPLICATO,
        REGISTRAZIONE_WEB_SCADUTA,
        VIDEO_NON_DISPONIBILI,
        VIDEO_VISTO,
        /// <summary>
        /// QA_1 is 392. It sits among registration and purchase texts, well away from QA at 289, so
        /// it cannot be reached from the other credits keys by a fixed offset.
        /// </summary>
        QA_1,
        INFORMATIVA_PRIVACY_CALNEZA_CAPS,
        ACCETTA_INFORMATIVA_PRIVACY,
        COMPRA_STATISTICHE,
        RICERCA_UTENTE_CAPS,
        ISTRUZIONI_RICERCA,
        CERCA_CAPS,
        BLANK_PARAMETER,
        USERNAME_ALPHANUMERIC,
        USERNAME_NOT_EXISTS,
        USERNAME_PASSWORD_MISMATCH,
        GENERIC_ERROR,
        USERNAME_ESISTE,
        EMAIL_GIA_IN_USO,
        USERNAME_LUNGHEZZA_ERRATA,
        GENERIC_CREATION_ERROR,
        MAIL_NON_VALIDA,
        STATISTICS_GRAPH,
        NESSUN_UTENTE_TROVATO,
        /// <summary>
        /// TESTO_LOADING_0 is 411 and TESTO_LOADING_5 is 416. The loading texts lie in three runs:
        /// 411 to 416, 446 to 455 (TESTO_LOADING_6 to _15) and 497 (TESTO_LOADING_16).
        /// TESTO_LOADING_0 + k is a loading text only for k from 0 to 5. For k = 6 it gives
        /// NO_INTERNET_CONNECTION.
        /// </summary>
        TESTO_LOADING_0,
        TESTO_LOADING_1,
        TESTO_LOADING_2,
        TESTO_LOADING_3,
        TESTO_LOADING_4,
        TESTO_LOADING_5,
        NO_INTERNET_CONNECTION,
        /// <summary>
        /// MATCH_POST_NAME is 418, ACHI_POST_NAME is 421 and PARTITA_POST_NAME is 424. Each is
        /// followed by its CAPTION (+1) and DESCRIPTION (+2). INVITO_POST_NAME, at 435, has its own
        /// triple with the same +1 and +2 layout.
        /// </summary>
        MATCH_POST_NAME,
        MATCH_POST_CAPTION,
        MATCH_POST_DESCRIPTION,
        ACHI_POST_NAME,
        ACHI_POST_CAPTION,
        ACHI_POST_DESCRIPTION,
        PARTITA_POST_NAME,
        PARTITA_POST_CAPTION,
        PARTITA_POST_DESCRIPTION,
        LINK_TO_FUNBERS_PAGE,
        SBLOCCA_PACCHETTO,
        DISCONNETTI_FACEBOOK,
        GALLERIA_AVATAR,
        ABBANDONO_APP,
        SOMETHING_QUITE_WRONG,
        HAI_COMPRATO,
        LOADING_BASE,
        INVITO_POST_NAME,
        INVITO_POST_CAPTION,
        INVITO_POST_DESCRIPTION,
        USERNAME_CALNEZA,
        PASSWORD_CALNEZA,
        RETE_ASSENTE,
        NESSUN_AMICO_FACEBOOOK_CLASSIFICA,
        NESSUN_AMICO_CLASSIFICA,
        CONFERMA_ABBANDONA_ALLENAMENTO,
        HEADER_DETTAGLIO_PARTITE,
        HEADER_TABELLA_DETTAGLIO_PARTITE,
        /// <summary>
        /// TESTO_LOADING_6 is 446, which starts the second loading run, 30 places after
        /// TESTO_LOADING_5 at 416.
        /// </summary>
        TESTO_LOADING_6,
        TESTO_LOADING_7,
        TESTO_LOADING_8,
        TESTO_LOADING_9,
        TESTO_LOADING_10,
        TESTO_LOADING_11,
        TESTO_LOADING_12,
        TESTO_LOADING_13,
        TESTO_LOADING_14,
        TESTO_LOADING_15,
        INTERROMPI_ALLENAMENTO,
        ACCOUNT_HEADER,
        SFIDA_ABBANDONATA,
        NO_CALNEZA_FRIENDS_VERBOSE,
        /// <summary>
        /// QA_2 is 460. The credits keys GENERAL_MANAGER and GENERAL_MANAGER_0 follow at 461 and
        /// 462.
        /// </summary>
        QA_2,
        /// <summary>
        /// GENERAL_MANAGER is 461 and GENERAL_MANAGER_0 is 462. This role key and its entry are
        /// adjacent, like the ones in the main credits run.
        /// </summary>
        GENERAL_MANAGER,
        GENERAL_MANAGER_0,
        HAI_OTTENUTO_MESSAGGIO,
        NO_RECENT_FRIENDS_VERBOSE,
        GIOCA_CON_RECENTI,
        RECENTI_CAPS,
        LINK_TO_IMAGE_MATCH,
        LINK_TO_IMAGE_PARTITA,
        PACCHETTO_SBLOCCATO,
        AGGIORNAMENTO,
        SETTINGS_FB_CAPS,
        SETTINGS_CALNEZA_CAPS,
        SHOP_NON_DISPONIBILE,
        OTTENUTO,
        A_PAGAMENTO,
        REWARD_ACHI,
        TUTORIAL_HELP,
        /// <summary>
        /// PRIVACY_URL is 478. Its row is one of the few whose first two strings differ in more
        /// than language text.
        /// </summary>
        PRIVACY_URL,
        /// <summary>
        /// TUTORIAL_OVER_IMMAGINE_TIMER through TUTORIAL_OVER_IMMAGINE_AIUTO2 are 479 to 487, nine
        /// consecutive keys.
        /// </summary>
        TUTORIAL_OVER_IMMAGINE_TIMER,
        TUTORIAL_OVER_IMMAGINE_TARGET,
        TUTORIAL_OVER_IMMAGINE_PROGRESSO,
        TUTORIAL_OVER_IMMAGINE_PUNTEGGIO,
        TUTORIAL_OVER_IMMAGINE_COMBO,
        TUTORIAL_OVER_IMMAGINE_UTENTE1,
        TUTORIAL_OVER_IMMAGINE_UTENTE2,
        TUTORIAL_OVER_IMMAGINE_AIUTO,
        TUTORIAL_OVER_IMMAGINE_AIUTO2,
        /// <summary>
        /// UN_IDEA_DI_2 is 488. It is the third entry of the UN_IDEA_DI role, which is 304, and it
        /// is declared far from its siblings at 306 and 307.
        /// </summary>
        UN_IDEA_DI_2,
        DOMANDA_RIMUOVI_SFIDE,
        AVVISO_SBLOCCO_STATISTICHE,
        AVVISO_SBLOCCO_PAP,
        NEGOZIO_POPUP_BUTTON,
        ANNULLA_POPUP_BUTTON,
        AVVISO_USCITA_ANDROID,
        /// <summary>
        /// animal_RGBA32 is 495 and animal_RGBA32_DESC is 496. So for this pack the description is
        /// name + 1, not the name + 3 used by base, famous and flag.
        /// </summary>
        animal_RGBA32,
        animal_RGBA32_DESC,
        /// <summary>
        /// TESTO_LOADING_16 is 497, which is alone in the third loading run.
        /// </summary>
        TESTO_LOADING_16,
        RECUPERA_DATI_CAPS,
        RECUPERA_DATI,
        INVIA,
        RECUPERA_DATI_DESC,
        LOADING_RECUPERO,
        ERRORE_MAIL_RECUPERO,
        DATI_RECUPERATI,
        PASSWORD_PROVVISORIA,
        VISUALIZZA_PASSWORD,
        MESSAGGIO_SFIDA_CONCLUSA_IL,
        APP_OUTDATED,
        APP_OUTDATED_CONFIRM_BUTTON,
        MIE_STAT_BUTTON,
        /// <summary>
        /// ALTRE_STAT_BUTTON is 511. The item-key block starts right after it at 512.
        /// </summary>
        ALTRE_STAT_BUTTON,
        /// <summary>
        /// The com_welvotia_funb3rs_* keys mostly come in threes: INFO0, INFO1, NOME. percorso3_INFO0
        /// is 512, so for the first eleven groups NOME is INFO0 + 2. The pattern breaks at avatar2,
        /// where the two CHAT members push NOME to INFO0 + 4. It breaks again at video, whose order
        /// is NOME, INFO0, INFO1. Code that computes one of these keys from another by adding a
        /// fixed offset only works inside a group that keeps the plain order.
        /// </summary>
        com_welvotia_funb3rs_percorso3_INFO0,
        /// <summary>
        /// percorso3_INFO1 is 513 and its NOME is 514. In general, group k in declaration order
        /// (percorso3 = 0 through avatar2 = 12) has INFO0 = 512 + 3k. For example, freeze is k = 5,
        /// which gives 527, 528 and 529. NOME = INFO0 + 2 holds for twelve groups, percorso3
        /// through avatar1.
        /// </summary>
        com_welvotia_funb3rs_percorso3_INFO1,
        com_welvotia_funb3rs_percorso3_NOME,
        com_welvotia_funb3rs_percorso6_INFO0,
        com_welvotia_funb3rs_percorso6_INFO1,
        com_welvotia_funb3rs_percorso6_NOME,
        com_welvotia_funb3rs_turbo3_INFO0,
        com_welvotia_funb3rs_turbo3_INFO1,
        com_welvotia_funb3rs_turbo3_NOME,
        com_welvotia_funb3rs_turbo6_INFO0,
        com_welvotia_funb3rs_turbo6_INFO1,
        com_welvotia_funb3rs_turbo6_NOME,
        com_welvotia_funb3rs_timeout_INFO0,
        com_welvotia_funb3rs_timeout_INFO1,
        com_welvotia_funb3rs_timeout_NOME,
        com_welvotia_funb3rs_freeze_INFO0,
        com_welvotia_funb3rs_freeze_INFO1,
        com_welvotia_funb3rs_freeze_NOME,
        com_welvotia_funb3rs_undo_INFO0,
        com_welvotia_funb3rs_undo_INFO1,
        com_welvotia_funb3rs_undo_NOME,
        com_welvotia_funb3rs_statistiche_INFO0,
        com_welvotia_funb3rs_statistiche_INFO1,
        com_welvotia_funb3rs_statistiche_NOME,
        com_welvotia_funb3rs_passandplay_INFO0,
        com_welvotia_funb3rs_passandplay_INFO1,
        com_welvotia_funb3rs_passandplay_NOME,
        /// <summary>
        /// chat_INFO0 is 539, which is 512 + 3 × 9. This item group is unrelated to CHAT_NO_PLAYERS
        /// and CHAT_NO_MSGHISTORY at 550 and 551.
        /// </summary>
        com_welvotia_funb3rs_chat_INFO0,
        com_welvotia_funb3rs_chat_INFO1,
        com_welvotia_funb3rs_chat_NOME,
        com_welvotia_funb3rs_avatar0_INFO0,
        com_welvotia_funb3rs_avatar0_INFO1,
        com_welvotia_funb3rs_avatar0_NOME,
        com_welvotia_funb3rs_avatar1_INFO0,
        com_welvotia_funb3rs_avatar1_INFO1,
        com_welvotia_funb3rs_avatar1_NOME,
        /// <summary>
        /// avatar2_INFO0 is 548, which is still 512 + 3 × 12, so INFO0 and INFO1 of this group
        /// follow the pattern. Only its NOME moves.
        /// </summary>
        com_welvotia_funb3rs_avatar2_INFO0,
        com_welvotia_funb3rs_avatar2_INFO1,
        /// <summary>
        /// CHAT_NO_PLAYERS and CHAT_NO_MSGHISTORY sit between com_welvotia_funb3rs_avatar2_INFO1 and
        /// com_welvotia_funb3rs_avatar2_NOME. Position, not topic, decides the value, so these two
        /// have to stay exactly here. Their rows in the constructor sit at the same place, and
        /// moving them in only one list would swap chat texts with avatar texts. CHAT_NO_PLAYERS is
        /// 550, and avatar2_NOME is pushed to 552.
        /// </summary>
        CHAT_NO_PLAYERS,
        /// <summary>
        /// CHAT_NO_MSGHISTORY is 551. Its row takes one {0} placeholder, while the CHAT_NO_PLAYERS
        /// row at 550 takes none.
        /// </summary>
        CHAT_NO_MSGHISTORY,
        /// <summary>
        /// With avatar2_NOME at 552, code that adds 2 to avatar2_INFO0 gets 550, CHAT_NO_PLAYERS,
        /// and shows a chat text as the pack name. Only avatar2_INFO0 + 4 reaches this key.
        /// </summary>
        com_welvotia_funb3rs_avatar2_NOME,
        /// <summary>
        /// SHOP_SEZIONE_FEATURE is 553 and SHOP_SEZIONE_AIUTI is 554.
        /// </summary>
        SHOP_SEZIONE_FEATURE,
        SHOP_SEZIONE_AIUTI,
        /// <summary>
        /// UPDATE_RESUME_V2_0_TITLE through UPDATE_RESUME_V2_0_BODY1 are 555 to 558. BODY0 and
        /// BODY1 are adjacent, at 557 and 558.
        /// </summary>
        UPDATE_RESUME_V2_0_TITLE,
        UPDATE_RESUME_V2_0_VERSION,
        UPDATE_RESUME_V2_0_BODY0,
        UPDATE_RESUME_V2_0_BODY1,
        /// <summary>
        /// video_NOME is 559, so video_INFO0 is 560 and video_INFO1 is 561. Adding 2 to video_INFO0
        /// reaches 562, AIUTI_NEXT_ROUND, not a video text.
        /// </summary>
        com_welvotia_funb3rs_video_NOME,
        com_welvotia_funb3rs_video_INFO0,
        com_welvotia_funb3rs_video_INFO1,
        AIUTI_NEXT_ROUND,
        LABEL_INFO_AIUTI,
        HEADER_INFO_AIUTI,
        HEADER_MENU_NUOVA_PARTITA,
        LIST_LABEL_CAPS,
        /// <summary>
        /// AIUTO_0_CORTO to AIUTO_4_CORTO are 567 to 571, and AIUTO_0_NOME to AIUTO_4_NOME are 572
        /// to 576. So AIUTO_k_NOME = AIUTO_k_CORTO + 5 for k from 0 to 4. Their rows go in the
        /// order undo, frozen grid, turbo, number trail, time stop, which differs from the order of
        /// the item groups and of the TUTORIAL_HELP keys.
        /// </summary>
        AIUTO_0_CORTO,
        AIUTO_1_CORTO,
        AIUTO_2_CORTO,
        AIUTO_3_CORTO,
        AIUTO_4_CORTO,
        /// <summary>
        /// AIUTO_0_NOME is 572, the first of the five short power-up titles.
        /// </summary>
        AIUTO_0_NOME,
        AIUTO_1_NOME,
        AIUTO_2_NOME,
        AIUTO_3_NOME,
        AIUTO_4_NOME,
        BOTTONE_INFO_MESSAGGI,
        /// <summary>
        /// INTERACTION_DESIGNER_1 is 578. It is the second entry of INTERACTION_DESIGNER (275),
        /// declared among power-up keys, 302 places after INTERACTION_DESIGNER_0.
        /// </summary>
        INTERACTION_DESIGNER_1,
        POPUP_STATISTICHE_GENERAL,
        SETTINGS_TUTORIAL_AIUTI,
        /// <summary>
        /// TUTORIAL_HELP_PERCORSO through TUTORIAL_HELP_UNDO are 581 to 585, in the order trail,
        /// turbo, timeout, freeze, undo. This matches the item groups with the 3 and 6 variants
        /// merged, but not the AIUTO_k order. So TUTORIAL_HELP_PERCORSO + k and AIUTO_k_NOME do not
        /// name the same power-up.
        /// </summary>
        TUTORIAL_HELP_PERCORSO,
        TUTORIAL_HELP_TURBO,
        TUTORIAL_HELP_TIMEOUT,
        TUTORIAL_HELP_FREEZE,
        TUTORIAL_HELP_UNDO,
        /// <summary>
        /// RIASSUNTO_ROUND_1 to RIASSUNTO_ROUND_3 are 586 to 588. Round number r maps to
        /// RIASSUNTO_ROUND_1 + (r - 1) only for r from 1 to 3; r = 4 reaches
        /// com_welvotia_funb3rs_percorso3_NOMEINFOPAGE.
        /// </summary>
        RIASSUNTO_ROUND_1,
        /// <summary>
        /// RIASSUNTO_ROUND_2 is 587, so round r reads Rows[585 + r] for r from 1 to 3.
        /// </summary>
        RIASSUNTO_ROUND_2,
        RIASSUNTO_ROUND_3,
        /// <summary>
        /// percorso3_NOMEINFOPAGE is 589. These title keys have no CHAT members inside them, so
        /// group k maps to 589 + k for all fourteen groups: avatar2 (k = 12) is 601 and video (k =
        /// 13) is 602. The INFO0 rule 512 + 3k does not hold for video, because video_INFO0 is 560.
        /// </summary>
        com_welvotia_funb3rs_percorso3_NOMEINFOPAGE,
        com_welvotia_funb3rs_percorso6_NOMEINFOPAGE,
        com_welvotia_funb3rs_turbo3_NOMEINFOPAGE,
        com_welvotia_funb3rs_turbo6_NOMEINFOPAGE,
        com_welvotia_funb3rs_timeout_NOMEINFOPAGE,
        com_welvotia_funb3rs_freeze_NOMEINFOPAGE,
        com_welvotia_funb3rs_undo_NOMEINFOPAGE,
        com_welvotia_funb3rs_statistiche_NOMEINFOPAGE,
        com_welvotia_funb3rs_passandplay_NOMEINFOPAGE,
        com_welvotia_funb3rs_chat_NOMEINFOPAGE,
        com_welvotia_funb3rs_avatar0_NOMEINFOPAGE,
        com_welvotia_funb3rs_avatar1_NOMEINFOPAGE,
        com_welvotia_funb3rs_avatar2_NOMEINFOPAGE,
        com_welvotia_funb3rs_video_NOMEINFOPAGE,
        /// <summary>
        /// ROUND_LABEL_NERA is 603, the last member. The enum therefore has 604 members, which
        /// matches the 604 Rows.Add calls and the 604 strings in rowNames.
        /// </summary>
        ROUND_LABEL_NERA,
    }

    /// <summary>
    /// Entry i of this array spells the name of the enum member whose value is i, so
    /// rowNames[(int)id] equals id.ToString() for every member. For example, rowNames[342] is "SI".
    /// It is a public, writable instance array on the singleton, so a write to it is seen by every
    /// caller of Instance.
    /// </summary>
    public string[] rowNames = 
    {
"LOGIN_CON_FACEBOOK",
"LOGIN_CON_CALNEZA",
"REGISTRATI_A_CALNEZA",
"PROCEDI_OFFLINE",
"CREDITI_CON_FACEBOOK",
"USERNAME",
"PASSWORD",
"EMAIL",
"LOGIN",
"LOGIN_CAPS",
"REGISTRAZIONE_CAPS",
"REGISTRATI",
"SCEGLI_NICK_CAPS",
"AVANTI",
"CONTROLLO_DATI",
"MAIL_CONFERMA_INVIATA",
"NUOVA_PARTITA",
"MESSAGGIO_BENVENUTO",
"GIOCA_CON_FACEBOOK",
"GIOCA_CON_CALNEZA",
"GIOCA_CON_RANDOM",
"CERCA_UTENTE",
"OFFLINE_CAPS",
"ALLENAMENTO",
"PASS_AND_PLAY",
"NOME_DEI_GIOCATORI_CAPS",
"PLAYER_1",
"PLAYER_2",
"GIOCA",
"GIOCA_CAPS",
"INVITA_CAPS",
"DA_ACCETTARE_CAPS",
"IN_ATTESA_CAPS",
"IN_CORSO_CAPS",
"TOCCA_A_TE",
"TOCCA_A_LUI",
"CONCLUSE_CAPS",
"SFIDA_VINTA",
"SFIDA_PERSA",
"ALLENAMENTO_CAPS",
"DOMANDA_ELIMINA_ALLENAMENTO",
"DOMANDA_RIMUOVI_SFIDA",
"DOMANDA_RIFIUTA_SFIDA",
"DOMANDA_ABBANDONA_SFIDA",
"DOMANDA_ELIMINA_SFIDA",
"DOMANDA_ABBANDONA_SFIDA_NO_NAME",
"NUMERO_CREDITI",
"ABBASSA_PER_AGGIORNARE",
"RILASCIA_PER_AGGIORNARE",
"DOMANDA_INVITO_SFIDA",
"UTENTI_TROVATI_CAPS",
"DN_BONUS",
"DE_BONUS",
"TN_BONUS",
"GIOCATA_INFO",
"DA_GIOCARE_INFO",
"ELIMINA_CAPS",
"USER_TOCCA_A_TE",
"HA_VINTO_CAPS",
"PAREGGIO_CAPS",
"TEMPO",
"PUNTI",
"TOCCA_PER_CONTINUARE_CAPS",
"RIASSUNTO_MATCH",
"COMBINAZIONI_TROVATE",
"COMBO_MASSIMA",
"COMBINAZIONE_PIU_LUNGA",
"TOTALE_CAPS",
"TOTALE_LOWER",
"BOTTONE_MENU",
"BOTTONE_CONTINUA",
"BOTTONE_ABBANDONA",
"BOTTONE_CANCELLA",
"TUO_PUNTEGGIO_LEADERBOARD_CAPS",
"MONDO_CAPS",
"AMICI_CAPS",
"CLASSIFICA_MONDIALE_CAPS",
"CLASSIFICA_AMICI_CAPS",
"NOME_ACHI_0",
"NOME_ACHI_1",
"NOME_ACHI_2",
"NOME_ACHI_3",
"NOME_ACHI_4",
"NOME_ACHI_5",
"NOME_ACHI_6",
"NOME_ACHI_7",
"NOME_ACHI_8",
"NOME_ACHI_9",
"NOME_ACHI_10",
"NOME_ACHI_11",
"NOME_ACHI_12",
"NOME_ACHI_13",
"NOME_ACHI_14",
"NOME_ACHI_15",
"NOME_ACHI_16",
"NOME_ACHI_17",
"NOME_ACHI_18",
"NOME_ACHI_19",
"NOME_ACHI_20",
"NOME_ACHI_21",
"NOME_ACHI_22",
"NOME_ACHI_23",
"NOME_ACHI_24",
"NOME_ACHI_25",
"NOME_ACHI_26",
"NOME_ACHI_27",
"NOME_ACHI_28",
"NOME_ACHI_29",
"NOME_ACHI_30",
"NOME_ACHI_31",
"NOME_ACHI_32",
"NOME_ACHI_33",
"NOME_ACHI_34",
"NOME_ACHI_35",
"DESC_ACHI_0",
"DESC_ACHI_1",
"DESC_ACHI_2",
"DESC_ACHI_3",
"DESC_ACHI_4",
"DESC_ACHI_5",
"DESC_ACHI_6",
"DESC_ACHI_7",
"DESC_ACHI_8",
"DESC_ACHI_9",
"DESC_ACHI_10",
"DESC_ACHI_11",
"DESC_ACHI_12",
"DESC_ACHI_13",
"DESC_ACHI_14",
"DESC_ACHI_15",
"DESC_ACHI_16",
"DESC_ACHI_17",
"DESC_ACHI_18",
"DESC_ACHI_19",
"DESC_ACHI_20",
"DESC_ACHI_21",
"DESC_ACHI_22",
"DESC_ACHI_23",
"DESC_ACHI_24",
"DESC_ACHI_25",
"DESC_ACHI_26",
"DESC_ACHI_27",
"DESC_ACHI_28",
"DESC_ACHI_29",
"DESC_ACHI_30",
"DESC_ACHI_31",
"DESC_ACHI_32",
"DESC_ACHI_33",
"DESC_ACHI_34",
"DESC_ACHI_35",
"REGISTRATION_MAIL_REQUIREMENT",
"REGISTRATION_ERROR_USERNAME_USED",
"LOADING_LABEL",
"STAT_0",
"STAT_1",
"STAT_2",
"STAT_3",
"STAT_4",
"STAT_5",
"STAT_6",
"STAT_7",
"DESC_ACHI_0_UNLOCKED",
"DESC_ACHI_1_UNLOCKED",
"DESC_ACHI_2_UNLOCKED",
"DESC_ACHI_3_UNLOCKED",
"DESC_ACHI_4_UNLOCKED",
"DESC_ACHI_5_UNLOCKED",
"DESC_ACHI_6_UNLOCKED",
"DESC_ACHI_7_UNLOCKED",
"DESC_ACHI_8_UNLOCKED",
"DESC_ACHI_9_UNLOCKED",
"DESC_ACHI_10_UNLOCKED",
"DESC_ACHI_11_UNLOCKED",
"DESC_ACHI_12_UNLOCKED",
"DESC_ACHI_13_UNLOCKED",
"DESC_ACHI_14_UNLOCKED",
"DESC_ACHI_15_UNLOCKED",
"DESC_ACHI_16_UNLOCKED",
"DESC_ACHI_17_UNLOCKED",
"DESC_ACHI_18_UNLOCKED",
"DESC_ACHI_19_UNLOCKED",
"DESC_ACHI_20_UNLOCKED",
"DESC_ACHI_21_UNLOCKED",
"DESC_ACHI_22_UNLOCKED",
"DESC_ACHI_23_UNLOCKED",
"DESC_ACHI_24_UNLOCKED",
"DESC_ACHI_25_UNLOCKED",
"DESC_ACHI_26_UNLOCKED",
"DESC_ACHI_27_UNLOCKED",
"DESC_ACHI_28_UNLOCKED",
"DESC_ACHI_29_UNLOCKED",
"DESC_ACHI_30_UNLOCKED",
"DESC_ACHI_31_UNLOCKED",
"DESC_ACHI_32_UNLOCKED",
"DESC_ACHI_33_UNLOCKED",
"DESC_ACHI_34_UNLOCKED",
"DESC_ACHI_35_UNLOCKED",
"LOGIN_ERROR",
"PRIVACY_INFO_LABEL",
"LOADING_REGISTRATION",
"REGISTRATION_COMPLETE",
"SETTINGS_CAPS",
"SHOP_CAPS",
"INFO_CAPS",
"SETTINGS_ACCOUNT",
"SETTINGS_AUDIO",
"SETTINGS_AUDIO_ON",
"SETTINGS_AUDIO_OFF",
"SETTINGS_SHOP",
"SETTINGS_MAIN_LABEL",
"SETTINGS_HELP_LABEL",
"SETTINGS_TUTORIAL",
"SETTINGS_CREDITS",
"SETTINGS_ACCOUNT_MAINLABEL",
"SETTINGS_ACCOUNT_CHANGE_PSW_LABEL",
"SETTINGS_ACCOUNT_CHANGE_PSW_HINT1",
"SETTINGS_ACCOUNT_CHANGE_PSW_HINT2",
"SETTINGS_ACCOUNT_AVATAR_LABEL",
"SETTINGS_ACCOUNT_AVATAR_BUTTON",
"SETTINGS_ACCOUNT_THEME_LABEL",
"SETTINGS_ACCOUNT_THEME_BUTTON",
"SETTINGS_ACCOUNT_LOGOUT",
"SETTINGS_ACCOUNT_SAVE",
"SETTINGS_ACCOUNT_LOGOUT_CONFIRM",
"GENERAL_CONFIRM",
"GENERAL_DENY",
"SETTINGS_THEME_CHOOSE_BUTTON",
"SETTINGS_ACCOUNT_SAVE_CONFIRMATION",
"SETTINGS_ACCOUNT_SAVE_REQUEST",
"SETTINGS_FB_ACCOUNT_AVATAR_LABEL",
"SETTINGS_FB_ACCOUNT_AVATAR_BUTTON",
"SETTINGS_FB_ACCOUNT_FACEBOOK",
"UNLOCK_FACEBOOK_FROM_CALNEZA",
"TUTORIAL_GAMEPLAY",
"TUTORIAL_UI",
"TUTORIAL_BONUS",
"TUTORIAL_ENDROUND",
"TUTORIAL_FRIENDS",
"GAMES_STATS",
"SHOP_TAB_USE",
"SHOP_TAB_BUY",
"SHOP_CATEGORY_FREE",
"SHOP_CATEGORY_PAY",
"SHOP_ITEM_THEME",
"SHOP_ITEM_AVATAR",
"SHOP_ITEM_STATS",
"SHOP_ITEM_PASSPLAY",
"SHOP_THEME_CONFIRM",
"SHOP_THEME_POSITIVEFEED",
"SHOP_AVATAR_CONFIRM",
"SHOP_AVATAR_POSITIVEFEED",
"SHOP_STATS_CONFIRM",
"SHOP_STATS_POSITIVEFEED",
"SHOP_PNP_CONFIRM",
"SHOP_PNP_POSITIVEFEED",
"SHOP_FREE_VIDEO",
"APP_EVALUATION",
"SHOP_COINS_FEEDBACK",
"SHOP_COINS_REQUEST",
"PRODUCER",
"PRODUCER_0",
"PRODUCER_999",
"ACCOUNT_EXECUTIVE",
"ACCOUNT_EXECUTIVE_0",
"EXECUTIVE_PRODUCER",
"EXECUTIVE_PRODUCER_0",
"EXECUTIVE_PRODUCER_999",
"LINE_MANAGER_GAME",
"LINE_MANAGER_GAME_0",
"ART_DIRECTOR",
"ART_DIRECTOR_0",
"VISUAL_DESIGNER",
"VISUAL_DESIGNER_0",
"LEAD_INTERACTION_DESIGNER",
"LEAD_INTERACTION_DESIGNER_0",
"INTERACTION_DESIGNER",
"INTERACTION_DESIGNER_0",
"LEAD_SOFTWARE_PROGRAMMER",
"LEAD_SOFTWARE_PROGRAMMER_0",
"SOFWARE_PROGRAMMER",
"SOFWARE_PROGRAMMER_0",
"SOFWARE_PROGRAMMER_1",
"SERVER_PROGRAMMER",
"SERVER_PROGRAMMER_0",
"SERVER_PROGRAMMER_1",
"COPYWRITER",
"COPYWRITER_0",
"SOUND_DESIGNER",
"SOUND_DESIGNER_0",
"QA",
"QA_0",
"MARKETING_COMMUNICATION",
"MARKETING_COMMUNICATION_0",
"FINANCE_ADMINISTRATIVE",
"FINANCE_ADMINISTRATIVE_0",
"SPECIAL_THANKS",
"SPECIAL_THANKS_0",
"SPECIAL_THANKS_1",
"SPECIAL_THANKS_2",
"GUEST_STARS",
"GUEST_STARS_0",
"GUEST_STARS_1",
"GUEST_STARS_2",
"GUEST_STARS_3",
"UN_IDEA_DI",
"COORDINATI_DA",
"UN_IDEA_DI_0",
"UN_IDEA_DI_1",
"COORDINATI_DA_0",
"CALNEZA_CREATIVAMENTE",
"AIUTO",
"STATISTICHE_CAPS",
"RIVINCITA_CAPS",
"CREDITS_RATING",
"AGGIUNGI_AGLI_AMICI_CAPS",
"BLOCCA_UTENTE_CAPS",
"SBLOCCA_UTENTE_CAPS",
"FACEBOOK_CAPS",
"POPUP_VOTA_TITOLO",
"POPUP_VOTA_ADESSO",
"POPUP_VOTA_DOPO",
"POPUP_VOTA_MAI",
"POPUP_LOGGA_FB_DOMANDA",
"POPUP_LOGGA_FB_SI",
"POPUP_LOGGA_FB_NO",
"POPUP_LOGGA_DOMANDA",
"POPUP_LOGGA_SI",
"POPUP_LOGGA_NO",
"POPUP_STATISTICHE",
"POPUP_STATISTICHE_COMPRA",
"POPUP_STATISTICHE_VIDEO",
"POPUP_STATISTICHE_RISCATTA",
"POPUP_STATISTICHE_ANNULLA",
"MONETE_NON_SUFFICIENTI",
"ACQUISTO_NON_RISULTA",
"FRIEND_REQUEST",
"NOTIFICHE_CAPS",
"NOTIFICHE_TITOLO",
"RICHIESTE_AMICIZIA_CAPS",
"ACCETTA_AMICIZIA_CAPS",
"ACCETTA_AMICIZIA_DOMANDA",
"RIFIUTA_AMICIZIA_DOMANDA",
"SI",
"NO",
"COMPRA_PASS_AND_PLAY",
"base_RGBA32",
"famous_RGBA32",
"flag_RGBA32",
"base_RGBA32_DESC",
"famous_RGBA32_DESC",
"flag_RGBA32_DESC",
"SHOP_TEMI",
"SHOP_AVATAR",
"SHOP_STATISTICHE",
"SHOP_PASSANDPLAY",
"PROFILO_SCELTA_AVATAR_CAPS",
"PROFILO_SCEGLI_AVATAR",
"DISCONNETTI_ACCOUNT",
"SALVA_MODIFICHE",
"NUOVA_PASSWORD",
"RIPETI_PASSWORD",
"MODIFICA_PASSWORD_CAPS",
"AVATAR_FACEBOOK_CAPS",
"USA_AVATAR_FACEBOOK",
"POLICY_FACEBOOK_CAPS",
"INFO_PRIVACY_FACEBOOK",
"MESSAGGIO_NON_SALVARE",
"SALVATAGGIO",
"IMPOSTAZIONI_SALVATE",
"SCELTA_TEMA_CAPS",
"SCEGLI_TEMA",
"LOGOUT_CAPS",
"DISCONNETTI_CALNEZA",
"PASSWORD_DIVERSE",
"IMPOSTAZIONI_NON_SALVATE",
"RIVINCITA_BUTTON",
"STATISTICHE_BUTTON",
"USA",
"OTTIENI",
"POPUP_SALVA",
"POPUP_ACQUISTO",
"POPUP_VALIDO_ACQUISTO",
"NESSUNA_RICHIESTA_AMICIZIA",
"NOT_ENOUGH_MONEY",
"SOMETHING_WRONG",
"MAIL_REGISTRAZIONE_OBJ",
"MAIL_REGISTRAZIONE_BODY",
"REGISTRAZIONE_WEB_OK",
"REGISTRAZIONE_WEB_DUPLICATO",
"REGISTRAZIONE_WEB_SCADUTA",
"VIDEO_NON_DISPONIBILI",
"VIDEO_VISTO",
"QA_1",
"INFORMATIVA_PRIVACY_CALNEZA_CAPS",
"ACCETTA_INFORMATIVA_PRIVACY",
"COMPRA_STATISTICHE",
"RICERCA_UTENTE_CAPS",
"ISTRUZIONI_RICERCA",
"CERCA_CAPS",
"BLANK_PARAMETER",
"USERNAME_ALPHANUMERIC",
"USERNAME_NOT_EXISTS",
"USERNAME_PASSWORD_MISMATCH",
"GENERIC_ERROR",
"USERNAME_ESISTE",
"EMAIL_GIA_IN_USO",
"USERNAME_LUNGHEZZA_ERRATA",
"GENERIC_CREATION_ERROR",
"MAIL_NON_VALIDA",
"STATISTICS_GRAPH",
"NESSUN_UTENTE_TROVATO",
"TESTO_LOADING_0",
"TESTO_LOADING_1",
"TESTO_LOADING_2",
"TESTO_LOADING_3",
"TESTO_LOADING_4",
"TESTO_LOADING_5",
"NO_INTERNET_CONNECTION",
"MATCH_POST_NAME",
"MATCH_POST_CAPTION",
"MATCH_POST_DESCRIPTION",
"ACHI_POST_NAME",
"ACHI_POST_CAPTION",
"ACHI_POST_DESCRIPTION",
"PARTITA_POST_NAME",
"PARTITA_POST_CAPTION",
"PARTITA_POST_DESCRIPTION",
"LINK_TO_FUNBERS_PAGE",
"SBLOCCA_PACCHETTO",
"DISCONNETTI_FACEBOOK",
"GALLERIA_AVATAR",
"ABBANDONO_APP",
"SOMETHING_QUITE_WRONG",
"HAI_COMPRATO",
"LOADING_BASE",
"INVITO_POST_NAME",
"INVITO_POST_CAPTION",
"INVITO_POST_DESCRIPTION",
"USERNAME_CALNEZA",
"PASSWORD_CALNEZA",
"RETE_ASSENTE",
"NESSUN_AMICO_FACEBOOOK_CLASSIFICA",
"NESSUN_AMICO_CLASSIFICA",
"CONFERMA_ABBANDONA_ALLENAMENTO",
"HEADER_DETTAGLIO_PARTITE",
"HEADER_TABELLA_DETTAGLIO_PARTITE",
"TESTO_LOADING_6",
"TESTO_LOADING_7",
"TESTO_LOADING_8",
"TESTO_LOADING_9",
"TESTO_LOADING_10",
"TESTO_LOADING_11",
"TESTO_LOADING_12",
"TESTO_LOADING_13",
"TESTO_LOADING_14",
"TESTO_LOADING_15",
"INTERROMPI_ALLENAMENTO",
"ACCOUNT_HEADER",
"SFIDA_ABBANDONATA",
"NO_CALNEZA_FRIENDS_VERBOSE",
"QA_2",
"GENERAL_MANAGER",
"GENERAL_MANAGER_0",
"HAI_OTTENUTO_MESSAGGIO",
"NO_RECENT_FRIENDS_VERBOSE",
"GIOCA_CON_RECENTI",
"RECENTI_CAPS",
"LINK_TO_IMAGE_MATCH",
"LINK_TO_IMAGE_PARTITA",
"PACCHETTO_SBLOCCATO",
"AGGIORNAMENTO",
"SETTINGS_FB_CAPS",
"SETTINGS_CALNEZA_CAPS",
"SHOP_NON_DISPONIBILE",
"OTTENUTO",
"A_PAGAMENTO",
"REWARD_ACHI",
"TUTORIAL_HELP",
"PRIVACY_URL",
"TUTORIAL_OVER_IMMAGINE_TIMER",
"TUTORIAL_OVER_IMMAGINE_TARGET",
"TUTORIAL_OVER_IMMAGINE_PROGRESSO",
"TUTORIAL_OVER_IMMAGINE_PUNTEGGIO",
"TUTORIAL_OVER_IMMAGINE_COMBO",
"TUTORIAL_OVER_IMMAGINE_UTENTE1",
"TUTORIAL_OVER_IMMAGINE_UTENTE2",
"TUTORIAL_OVER_IMMAGINE_AIUTO",
"TUTORIAL_OVER_IMMAGINE_AIUTO2",
"UN_IDEA_DI_2",
"DOMANDA_RIMUOVI_SFIDE",
"AVVISO_SBLOCCO_STATISTICHE",
"AVVISO_SBLOCCO_PAP",
"NEGOZIO_POPUP_BUTTON",
"ANNULLA_POPUP_BUTTON",
"AVVISO_USCITA_ANDROID",
"animal_RGBA32",
"animal_RGBA32_DESC",
"TESTO_LOADING_16",
"RECUPERA_DATI_CAPS",
"RECUPERA_DATI",
"INVIA",
"RECUPERA_DATI_DESC",
"LOADING_RECUPERO",
"ERRORE_MAIL_RECUPERO",
"DATI_RECUPERATI",
"PASSWORD_PROVVISORIA",
"VISUALIZZA_PASSWORD",
"MESSAGGIO_SFIDA_CONCLUSA_IL",
"APP_OUTDATED",
"APP_OUTDATED_CONFIRM_BUTTON",
"MIE_STAT_BUTTON",
"ALTRE_STAT_BUTTON",
"com_welvotia_funb3rs_percorso3_INFO0",
"com_welvotia_funb3rs_percorso3_INFO1",
"com_welvotia_funb3rs_percorso3_NOME",
"com_welvotia_funb3rs_percorso6_INFO0",
"com_welvotia_funb3rs_percorso6_INFO1",
"com_welvotia_funb3rs_percorso6_NOME",
"com_welvotia_funb3rs_turbo3_INFO0",
"com_welvotia_funb3rs_turbo3_INFO1",
"com_welvotia_funb3rs_turbo3_NOME",
"com_welvotia_funb3rs_turbo6_INFO0",
"com_welvotia_funb3rs_turbo6_INFO1",
"com_welvotia_funb3rs_turbo6_NOME",
"com_welvotia_funb3rs_timeout_INFO0",
"com_welvotia_funb3rs_timeout_INFO1",
"com_welvotia_funb3rs_timeout_NOME",
"com_welvotia_funb3rs_freeze_INFO0",
"com_welvotia_funb3rs_freeze_INFO1",
"com_welvotia_funb3rs_freeze_NOME",
"com_welvotia_funb3rs_undo_INFO0",
"com_welvotia_funb3rs_undo_INFO1",
"com_welvotia_funb3rs_undo_NOME",
"com_welvotia_funb3rs_statistiche_INFO0",
"com_welvotia_funb3rs_statistiche_INFO1",
"com_welvotia_funb3rs_statistiche_NOME",
"com_welvotia_funb3rs_passandplay_INFO0",
"com_welvotia_funb3rs_passandplay_INFO1",
"com_welvotia_funb3rs_passandplay_NOME",
"com_welvotia_funb3rs_chat_INFO0",
"com_welvotia_funb3rs_chat_INFO1",
"com_welvotia_funb3rs_chat_NOME",
"com_welvotia_funb3rs_avatar0_INFO0",
"com_welvotia_funb3rs_avatar0_INFO1",
"com_welvotia_funb3rs_avatar0_NOME",
"com_welvotia_funb3rs_avatar1_INFO0",
"com_welvotia_funb3rs_avatar1_INFO1",
"com_welvotia_funb3rs_avatar1_NOME",
"com_welvotia_funb3rs_avatar2_INFO0",
"com_welvotia_funb3rs_avatar2_INFO1",
"CHAT_NO_PLAYERS",
"CHAT_NO_MSGHISTORY",
"com_welvotia_funb3rs_avatar2_NOME",
"SHOP_SEZIONE_FEATURE",
"SHOP_SEZIONE_AIUTI",
"UPDATE_RESUME_V2_0_TITLE",
"UPDATE_RESUME_V2_0_VERSION",
"UPDATE_RESUME_V2_0_BODY0",
"UPDATE_RESUME_V2_0_BODY1",
"com_welvotia_funb3rs_video_NOME",
"com_welvotia_funb3rs_video_INFO0",
"com_welvotia_funb3rs_video_INFO1",
"AIUTI_NEXT_ROUND",
"LABEL_INFO_AIUTI",
"HEADER_INFO_AIUTI",
"HEADER_MENU_NUOVA_PARTITA",
"LIST_LABEL_CAPS",
"AIUTO_0_CORTO",
"AIUTO_1_CORTO",
"AIUTO_2_CORTO",
"AIUTO_3_CORTO",
"AIUTO_4_CORTO",
"AIUTO_0_NOME",
"AIUTO_1_NOME",
"AIUTO_2_NOME",
"AIUTO_3_NOME",
"AIUTO_4_NOME",
"BOTTONE_INFO_MESSAGGI",
"INTERACTION_DESIGNER_1",
"POPUP_STATISTICHE_GENERAL",
"SETTINGS_TUTORIAL_AIUTI",
"TUTORIAL_HELP_PERCORSO",
"TUTORIAL_HELP_TURBO",
"TUTORIAL_HELP_TIMEOUT",
"TUTORIAL_HELP_FREEZE",
"TUTORIAL_HELP_UNDO",
"RIASSUNTO_ROUND_1",
"RIASSUNTO_ROUND_2",
"RIASSUNTO_ROUND_3",
"com_welvotia_funb3rs_percorso3_NOMEINFOPAGE",
"com_welvotia_funb3rs_percorso6_NOMEINFOPAGE",
"com_welvotia_funb3rs_turbo3_NOMEINFOPAGE",
"com_welvotia_funb3rs_turbo6_NOMEINFOPAGE",
"com_welvotia_funb3rs_timeout_NOMEINFOPAGE",
"com_welvotia_funb3rs_freeze_NOMEINFOPAGE",
"com_welvotia_funb3rs_undo_NOMEINFOPAGE",
"com_welvotia_funb3rs_statistiche_NOMEINFOPAGE",
"com_welvotia_funb3rs_passandplay_NOMEINFOPAGE",
"com_welvotia_funb3rs_chat_NOMEINFOPAGE",
"com_welvotia_funb3rs_avatar0_NOMEINFOPAGE",
"com_welvotia_funb3rs_avatar1_NOMEINFOPAGE",
"com_welvotia_funb3rs_avatar2_NOMEINFOPAGE",
"com_welvotia_funb3rs_video_NOMEINFOPAGE",
"ROUND_LABEL_NERA",
    };

    /// <summary>
    /// The list of data rows.  Useful for enumeration.
    /// </summary>
	public System.Collections.Generic.List<TestiRow> Rows = new System.Collections.Generic.List<TestiRow>();

    /// <summary>
    /// Gets the singleton instance of Testi.
    /// </summary>
    public static Testi Instance {
        // Every read returns the same object. The first read is what makes the runtime initialize
        // NestedTesti and so run the constructor below.
        get {
            // The table is built once, when NestedTesti is first touched. Later calls return the
            // already-built instance without running any constructor code.
            return NestedTesti.instance;
        }
    }

	/// <summary>
	/// The nested holder keeps instance creation out of Testi's own type initialization, so the 604
	/// rows are built only when Instance is first read, not when Testi is first referenced.
	/// </summary>
	private class NestedTesti {
		/// <summary>
		/// A static readonly field is assigned once during the type initializer of NestedTesti.
		/// Because the CLR runs a type initializer only once, exactly one Testi is ever created
		/// through this path.
		/// </summary>
		internal static readonly Testi instance = new Testi();
		/// <summary>
		/// Declaring a static constructor, even an empty one, stops C# from marking NestedTesti
		/// beforefieldinit. The field initializer then runs exactly at first access to NestedTesti
		/// rather than at an earlier point chosen by the runtime.
		/// </summary>
		static NestedTesti() {
		}
	}

    /// <summary>
    /// Private constructor instantiates the data table through code.  Auto-generated by the GoogleFu tool.
    /// </summary>
    private Testi() {
        // Rows.Add appends, so the n-th call here, counting from 0, becomes the row that GetRow
        // returns for the enum member with value n. This call is index 0. Each row receives six
        // strings: the first two are an Italian and an English text, and the third is another
        // Italian string. The position of the call, not any of its strings, decides which key
        // reaches it.
        Rows.Add(new TestiRow("Login con Facebook", "Login with Facebook", "Bottone login con facebook", "18", "19", "18"));
        Rows.Add(new TestiRow("Login con account Calneza", "Login with Calneza account", "Bottone login con calneza", "23", "24", "18"));
        Rows.Add(new TestiRow("Crea un account Calneza", "Create Calneza account", "Bottone registrazione calneza", "21", "20", "18"));
        Rows.Add(new TestiRow("Procedi e gioca offline!", "Play offline!", "Bottone procedi offline", "24", "13", "18"));
        // Index 4, the row that CREDITI_CON_FACEBOOK reads. It has to stay here, because deleting
        // it moves every later row up by one slot.
        Rows.Add(new TestiRow("RIMOSSO", "DELETED", "RIMOSSO", "7", "7", "18"));
        Rows.Add(new TestiRow("Username", "Username", "Placeholder Username", "8", "8", "10"));
        Rows.Add(new TestiRow("Password", "Password", "Placeholder Password", "8", "8", "10"));
        Rows.Add(new TestiRow("E-mail", "E-mail", "Placeholder Email", "6", "6", "10"));
        // Index 8, read by LOGIN. The next row, index 9, is the one for LOGIN_CAPS.
        Rows.Add(new TestiRow("Accedi", "Enter", "Placeholder Login", "6", "5", "9999"));
        Rows.Add(new TestiRow("LOGIN", "LOGIN", "LOGIN", "5", "5", "9999"));
        Rows.Add(new TestiRow("REGISTRAZIONE", "REGISTRATION", "REGISTRAZIONE", "13", "12", "9999"));
        Rows.Add(new TestiRow("Registrati", "Register", "Bottone registrati", "10", "8", "9999"));
        Rows.Add(new TestiRow("SCEGLI UN NICKNAME", "CHOOSE A NICKNAME", "SCEGLI UN NICK", "18", "17", "9999"));
        Rows.Add(new TestiRow("Avanti", "Next", "Avanti", "6", "4", "9999"));
        Rows.Add(new TestiRow("Un attimo...", "A moment...", "Controllo dati loading", "12", "11", "9999"));
        Rows.Add(new TestiRow("Ti abbiamo inviato una e-mail di conferma. Controlla la tua casella di posta!", "We've sent you a confirmation e-mail. Check your mailbox!", "Avviso e-mail di conferma inviata", "77", "57", "9999"));
        Rows.Add(new TestiRow("Nuova Partita", "New Match", "Bottone nuova partita", "13", "9", "9999"));
        // Index 17, MESSAGGIO_BENVENUTO. Both texts hold {0}, so the Italian and English texts
        // need the same argument count when they are formatted.
        Rows.Add(new TestiRow("Benvenuto, {0}!", "Welcome, {0}!", "Messaggio di benvenuto", "15", "13", "9999"));
        Rows.Add(new TestiRow("Gioca su Facebook", "Play on Facebook", "Inizia partita con amici di fb", "17", "16", "9999"));
        Rows.Add(new TestiRow("Gioca con amico Calneza", "ENG", "Inizia partita con amici di calneza", "21", "3", "9999"));
        Rows.Add(new TestiRow("Gioca con utente casuale", "Play with a random user", "Gioca con un utente casuale", "24", "23", "9999"));
        Rows.Add(new TestiRow("Cerca un utente", "Look for a user", "Cerca un utente", "15", "15", "9999"));
        Rows.Add(new TestiRow("OFFLINE", "OFFLINE", "label \"offline\"", "7", "7", "9999"));
        Rows.Add(new TestiRow("Allenamento", "Training", "Bottone allenamento", "11", "8", "9999"));
        Rows.Add(new TestiRow("Pass and Play", "Pass & Play", "Bottone Pass and play", "13", "11", "9999"));
        Rows.Add(new TestiRow("NOME DEI GIOCATORI", "PLAYERS' NAMES", "Label inserimento nome dei giocatori", "18", "14", "9999"));
        Rows.Add(new TestiRow("Giocatore 1", "Player 1", "Nome default giocatore 1", "11", "8", "9999"));
        Rows.Add(new TestiRow("Giocatore 2", "Player 2", "Nome default giocatore 2", "11", "8", "9999"));
        Rows.Add(new TestiRow("Gioca", "Play", "Bottone gioca", "5", "4", "9999"));
        Rows.Add(new TestiRow("GIOCA", "PLAY", "Bottone switch gioca/invita", "5", "4", "9999"));
        Rows.Add(new TestiRow("INVITA", "INVITE", "Bottone switch gioca/invita", "6", "6", "9999"));
        Rows.Add(new TestiRow("DA ACCETTARE", "TO ACCEPT", "Label sfida", "12", "9", "9999"));
        Rows.Add(new TestiRow("IN ATTESA", "WAITING", "Label sfida", "9", "7", "9999"));
        Rows.Add(new TestiRow("IN CORSO", "IN PROGRESS", "Label sfida", "8", "11", "9999"));
        Rows.Add(new TestiRow("Tocca a te!", "Your turn!", "Info aggiuntiva sfida", "11", "10", "9999"));
        Rows.Add(new TestiRow("In attesa", "Waiting", "Info aggiuntiva sfida", "9", "7", "9999"));
        Rows.Add(new TestiRow("CONCLUSE", "OVER", "Label sfida", "8", "4", "9999"));
        Rows.Add(new TestiRow("Vittoria!", "Victory!", "Info aggiuntiva sfida", "9", "8", "9999"));
        Rows.Add(new TestiRow("Sconfitta!", "Defeat!", "Info aggiuntiva sfida", "10", "7", "9999"));
        Rows.Add(new TestiRow("ALLENAMENTO", "TRAINING", "Label sfida", "11", "8", "9999"));
        // Indices 40 to 45 are the confirmation questions. Rows 42, 43 and 44 take a {0}
        // placeholder, and 40, 41 and 45 take none.
        Rows.Add(new TestiRow("Vuoi eliminare questo allenamento?", "Delete this training?", "Domande di conferma", "34", "21", "9999"));
        Rows.Add(new TestiRow("Vuoi rimuovere questa sfida dalla lista?", "Remove this match from the list?", "Domande di conferma", "40", "32", "9999"));
        Rows.Add(new TestiRow("Vuoi rifiutare la sfida con {0}?", "Turn down match with {0}?", "Domande di conferma", "32", "25", "9999"));
        Rows.Add(new TestiRow("Vuoi abbandonare la sfida con {0}?", "Abandon the match with {0}?", "Domande di conferma", "34", "27", "9999"));
        Rows.Add(new TestiRow("Vuoi eliminare la sfida con {0}?", "Delete the match with {0}?", "Domande di conferma", "32", "26", "9999"));
        Rows.Add(new TestiRow("Vuoi abbandonare questa sfida?", "Abandon this match?", "Domande di conferma", "30", "19", "9999"));
        // Index 46, NUMERO_CREDITI, with one {0} placeholder in each language.
        Rows.Add(new TestiRow("{0} monete", "{0} coins", "Label numero monete", "10", "9", "9999"));
        Rows.Add(new TestiRow("Abbassa per aggiornare", "Pull down to update", "Abbassa per aggiornare", "22", "19", "9999"));
        Rows.Add(new TestiRow("Rilascia per aggiornare", "Release to update", "Rilascia per aggiornare", "23", "17", "9999"));
        Rows.Add(new TestiRow("Vuoi inviare una sfida a {0}?", "Challenge {0} to a match?", "Domanda di conferma", "29", "25", "9999"));
        Rows.Add(new TestiRow("UTENTI TROVATI", "USERS FOUND", "Label utenti trovati", "14", "11", "9999"));
        // Indices 51 to 53 hold the DN, DE and TN rows in that order, matching DN_BONUS, DE_BONUS
        // and TN_BONUS.
        Rows.Add(new TestiRow("DN", "DN", "Tipo bonus", "2", "2", "9999"));
        Rows.Add(new TestiRow("DE", "DE", "Tipo bonus", "2", "2", "9999"));
        Rows.Add(new TestiRow("TN", "TN", "Tipo bonus", "2", "2", "9999"));
        Rows.Add(new TestiRow("Giocato", "Played", "Info in riassunto", "7", "6", "9999"));
        Rows.Add(new TestiRow("Da giocare", "To play", "Info in riassunto", "10", "7", "9999"));
        Rows.Add(new TestiRow("Elimina", "Delete", "Bottone elimina", "7", "6", "9999"));
        // Index 57, USER_TOCCA_A_TE. The text has a {0} placeholder before the '#'.
        Rows.Add(new TestiRow("{0},#Tocca a te!", "{0},#Your turn!", "Messaggio pass and play", "16", "15", "9999"));
        Rows.Add(new TestiRow("{0} #HA VINTO!", "{0} #WON!", "Messaggio pass and play", "14", "9", "9999"));
        Rows.Add(new TestiRow("PARI!", "DRAW!", "Messaggio pass and play", "5", "5", "9999"));
        Rows.Add(new TestiRow("Tempo", "Time", "Gameplay", "5", "4", "9999"));
        Rows.Add(new TestiRow("Punti", "Score", "Gameplay", "5", "5", "9999"));
        Rows.Add(new TestiRow("TOCCA PER CONTINUARE", "TOUCH TO CONTINUE", "Label tocca per continuare", "20", "17", "9999"));
        Rows.Add(new TestiRow("RIASSUNTO DELLA MANCHE", "ROUND SUMMARY", "Label riassunto del round", "22", "13", "9999"));
        Rows.Add(new TestiRow("COMBINAZIONI TROVATE", "COMBINATIONS FOUND", "Label combinazioni trovate", "20", "18", "9999"));
        Rows.Add(new TestiRow("COMBO OTTENUTA SU TOTALE", "ACHIEVED VS MAX COMBO", "Label combo massima", "24", "21", "9999"));
        Rows.Add(new TestiRow("CATENA PIU' LUNGA SU MASSIMA", "ACHIEVED VS LONGEST CHAIN", "Label combinazione piu lunga", "CATENA DI NUMERI", "25", "9999"));
        Rows.Add(new TestiRow("TOTALE", "TOTAL", "Label totale", "6", "5", "9999"));
        Rows.Add(new TestiRow("Totale", "Total", "Label totale", "6", "5", "9999"));
        Rows.Add(new TestiRow("Menu", "Menu", "Bottone menu", "4", "4", "9999"));
        Rows.Add(new TestiRow("Continua", "Continue", "Bottone continua", "8", "8", "9999"));
        Rows.Add(new TestiRow("Abbandona", "Abandon", "Bottone abbandona", "9", "7", "9999"));
        Rows.Add(new TestiRow("Cancella", "Cancel", "Bottone cancella", "8", "6", "9999"));
        Rows.Add(new TestiRow("LA TUA POSIZIONE", "YOUR POSITION", "label tua posizione in leaderboard", "16", "13", "9999"));
        Rows.Add(new TestiRow("TOP 50", "TOP 50", "label mondo", "6", "6", "9999"));
        Rows.Add(new TestiRow("AMICI", "FRIENDS", "label amici", "5", "7", "9999"));
        Rows.Add(new TestiRow("CLASSIFICA", "RANKING", "label classifica mondiale", "10", "7", "9999"));
        Rows.Add(new TestiRow("CLASSIFICA", "RANKING", "label classifica amici", "10", "7", "9999"));
        // Index 78 is the first achievement name row, NOME_ACHI_0. The 36 name rows run to index
        // 113.
        Rows.Add(new TestiRow("Lepre", "Hare", "3 numeri trovati  in 1 round", "5", "4", "9999"));
        Rows.Add(new TestiRow("Levriero", "Greyhound", "5 numeri trovati  in 1 round", "8", "9", "9999"));
        Rows.Add(new TestiRow("Freccia", "Arrow", "10 numeri trovati  in 1 round", "7", "5", "9999"));
        Rows.Add(new TestiRow("Ghepardo", "Cheetah", "15 numeri trovati  in 1 round", "8", "7", "9999"));
        Rows.Add(new TestiRow("Fulmine", "Lightning", "30 numeri trovati  in 1 round", "7", "9", "9999"));
        Rows.Add(new TestiRow("Promosso", "Passed", "3 numeri di fila", "8", "6", "9999"));
        Rows.Add(new TestiRow("Secchione", "Nerd", "5 numeri di fila", "9", "4", "9999"));
        Rows.Add(new TestiRow("Esperto", "Expert", "10 numeri di fila", "7", "6", "9999"));
        Rows.Add(new TestiRow("Cervellone", "Brainy", "15 numeri di fila", "10", "6", "9999"));
        Rows.Add(new TestiRow("Tuttologo", "Know-all", "30 numeri di fila", "9", "8", "9999"));
        Rows.Add(new TestiRow("Fortunato", "Lucky", "1^ partita vinta", "9", "5", "9999"));
        Rows.Add(new TestiRow("Promettente", "Promising", "10^ partite vinte", "11", "9", "9999"));
        Rows.Add(new TestiRow("Numerologo", "Numerologist", "50^ partite vinte", "10", "12", "9999"));
        Rows.Add(new TestiRow("Sommatore pazzo", "Mad adder", "100^ partita vinta", "15", "9", "9999"));
        Rows.Add(new TestiRow("Mago dei Numeri", "Numbers Whiz", "1000^ partite vinte", "15", "12", "9999"));
        Rows.Add(new TestiRow("Capita a tutti", "Happens to all", "1^ partita persa", "14", "14", "9999"));
        Rows.Add(new TestiRow("Quello \"speciale\"", "\"Special\" one", "10^ partite perse", "17", "13", "9999"));
        Rows.Add(new TestiRow("Capro espiatorio", "Scapegoat", "50^ partite perse", "16", "9", "9999"));
        Rows.Add(new TestiRow("Pecora nera", "Black sheep", "100^ partite perse", "11", "11", "9999"));
        Rows.Add(new TestiRow("Il perseguitato", "The persecuted", "1000^ partite perse", "15", "14", "9999"));
        Rows.Add(new TestiRow("Due etti, lascio?", "Two slices, ok?", "Combinazione di 2 numeri", "17", "15", "9999"));
        Rows.Add(new TestiRow("Alla sega circolare", "At the buzz saw", "Combinazione di 5 numeri", "19", "15", "9999"));
        Rows.Add(new TestiRow("Uno zero sopravvalutato", "An overrated zero", "Combinazione di 10 numeri", "23", "17", "9999"));
        Rows.Add(new TestiRow("Snake 3310", "Snake 3310", "Combinazione di 12 numeri", "10", "10", "9999"));
        Rows.Add(new TestiRow("Estroverso", "Extrovert", "Sfida 1 amico su Facebook", "10", "9", "9999"));
        Rows.Add(new TestiRow("Simpatico", "Likable", "Sfida 5 amici su Facebook", "9", "7", "9999"));
        Rows.Add(new TestiRow("Amico di tutti", "Everyone’s pal", "Sfida 10 amici su Facebook", "14", "14", "9999"));
        Rows.Add(new TestiRow("Anima della festa", "Life of the party", "Sfida 20 amici su Facebook", "17", "17", "9999"));
        Rows.Add(new TestiRow("Il mio ingresso omaggio", "My free admission", "Invita 1 amico Facebook a giocare", "23", "17", "9999"));
        Rows.Add(new TestiRow("Siamo in lista!", "We're on list!", "Invita 5 amici Facebook a giocare", "15", "14", "9999"));
        Rows.Add(new TestiRow("Loro sono con me!", "They're with me!", "Invita 10 amici Facebook a giocare", "17", "16", "9999"));
        Rows.Add(new TestiRow("Free drink per tutti!", "Free drink for all!", "Invita 20 amici Facebook a giocare", "21", "19", "9999"));
        Rows.Add(new TestiRow("Amico di penna", "ENG", "Sfida 1 amico Calneza", "14", "3", "9999"));
        Rows.Add(new TestiRow("Roulette di amici", "ENG", "Sfida 5 amici Calneza", "17", "3", "9999"));
        Rows.Add(new TestiRow("Tutti i miei follower", "ENG", "Sfida 10 amici Calneza", "21", "3", "9999"));
        Rows.Add(new TestiRow("La mia community preferita", "ENG", "Sfida 20 amici Calneza", "26", "3", "9999"));
        // Index 114, read by DESC_ACHI_0. The third string here says DESC_ACHI_1, and in this run
        // of 36 rows each third string names the key one above the key that actually reads the
        // row. Since GetRow goes only by position, DESC_ACHI_0 gets this row whatever that string
        // says.
        Rows.Add(new TestiRow("Trova 22 numeri in una singola manche.", "Find 22 numbers in a single round.", "DESC_ACHI_1", "38", "34", "9999"));
        Rows.Add(new TestiRow("Trova 25 numeri in una singola manche.", "Find 25 numbers in a single round.", "DESC_ACHI_2", "38", "34", "9999"));
        Rows.Add(new TestiRow("Trova 28 numeri in una singola manche.", "Find 28 numbers in a single round.", "DESC_ACHI_3", "38", "34", "9999"));
        Rows.Add(new TestiRow("Trova 30 numeri in una singola manche.", "Find 30 numbers in a single round.", "DESC_ACHI_4", "38", "34", "9999"));
        Rows.Add(new TestiRow("Trova 35 numeri in una singola manche.", "Find 35 numbers in a single round.", "DESC_ACHI_5", "38", "34", "9999"));
        Rows.Add(new TestiRow("Trova 10 numeri di seguito, senza commettere errori.", "Find 10 numbers in a row, without making errors.", "DESC_ACHI_6", "52", "48", "9999"));
        Rows.Add(new TestiRow("Trova 15 numeri di seguito, senza commettere errori.", "Find 15 numbers in a row, without making errors.", "DESC_ACHI_7", "52", "48", "9999"));
        Rows.Add(new TestiRow("Trova 20 numeri di seguito, senza commettere errori.", "Find 20 numbers in a row, without making errors.", "DESC_ACHI_8", "52", "48", "9999"));
        Rows.Add(new TestiRow("Trova 25 numeri di seguito, senza commettere errori.", "Find 25 numbers in a row, without making errors.", "DESC_ACHI_9", "52", "48", "9999"));
        Rows.Add(new TestiRow("Trova 30 numeri di seguito, senza commettere errori.", "Find 30 numbers in a row, without making errors.", "DESC_ACHI_10", "52", "48", "9999"));
        Rows.Add(new TestiRow("Vinci 5 partite.", "Win 5 matches.", "DESC_ACHI_11", "16", "14", "9999"));
        Rows.Add(new TestiRow("Vinci 10 partite.", "Win 10 matches.", "DESC_ACHI_12", "17", "15", "9999"));
        Rows.Add(new TestiRow("Vinci 50 partite.", "Win 50 matches.", "DESC_ACHI_13", "17", "15", "9999"));
        Rows.Add(new TestiRow("Vinci 100 partite.", "Win 100 matches.", "DESC_ACHI_14", "18", "16", "9999"));
        Rows.Add(new TestiRow("Vinci 1000 partite.", "Win 1000 matches.", "DESC_ACHI_15", "19", "17", "9999"));
        Rows.Add(new TestiRow("Perdi 5 partite.", "Lose 5 matches.", "DESC_ACHI_16", "16", "15", "9999"));
        Rows.Add(new TestiRow("Perdi 10 partite.", "Lose 10 matches.", "DESC_ACHI_17", "17", "16", "9999"));
        Rows.Add(new TestiRow("Perdi 50 partite.", "Lose 50 matches.", "DESC_ACHI_18", "17", "16", "9999"));
        Rows.Add(new TestiRow("Perdi 100 partite.", "Lose 100 matches.", "DESC_ACHI_19", "18", "17", "9999"));
        Rows.Add(new TestiRow("Perdi 1000 partite.", "Lose 1000 matches.", "DESC_ACHI_20", "19", "18", "9999"));
        Rows.Add(new TestiRow("Ottieni una catena di 7 numeri.", "Get a chain of 7 numbers.", "DESC_ACHI_21", "31", "25", "9999"));
        Rows.Add(new TestiRow("Ottieni una catena di 8 numeri.", "Get a chain of 8 numbers.", "DESC_ACHI_22", "31", "25", "9999"));
        Rows.Add(new TestiRow("Ottieni una catena di 9 numeri.", "Get a chain of 9 numbers.", "DESC_ACHI_23", "31", "25", "9999"));
        Rows.Add(new TestiRow("Ottieni una catena di 10 numeri.", "Get a chain of 10 numbers.", "DESC_ACHI_24", "32", "26", "9999"));
        Rows.Add(new TestiRow("Sfida 1 amico su Facebook.", "Challenge 1 friend on FB.", "DESC_ACHI_25", "26", "25", "9999"));
        Rows.Add(new TestiRow("Sfida 5 amici su Facebook.", "Challenge 5 friends on FB.", "DESC_ACHI_26", "26", "26", "9999"));
        Rows.Add(new TestiRow("Sfida 10 amici su Facebook.", "Challenge 10 friends on FB.", "DESC_ACHI_27", "27", "27", "9999"));
        Rows.Add(new TestiRow("Sfida 20 amici su Facebook.", "Challenge 20 friends on FB.", "DESC_ACHI_28", "27", "27", "9999"));
        Rows.Add(new TestiRow("Invita un amico di Facebook a giocare con te.", "Invite a Facebook friend to play with you.", "DESC_ACHI_29", "45", "42", "9999"));
        Rows.Add(new TestiRow("Invita 5 amici di Facebook a giocare con te.", "Invite 5 Facebook friends to play with you.", "DESC_ACHI_30", "44", "43", "9999"));
        Rows.Add(new TestiRow("Invita 10 amici di Facebook a giocare con te.", "Invite 10 Facebook friends to play with you.", "DESC_ACHI_31", "45", "44", "9999"));
        Rows.Add(new TestiRow("Invita 20 amici di Facebook a giocare con te.", "Invite 20 Facebook friends to play with you.", "DESC_ACHI_32", "45", "44", "9999"));
        Rows.Add(new TestiRow("Sfida un amico  Calneza.", "ENG", "DESC_ACHI_33", "22", "3", "9999"));
        Rows.Add(new TestiRow("Sfida 5 amici Calneza.", "ENG", "DESC_ACHI_34", "20", "3", "9999"));
        Rows.Add(new TestiRow("Sfida 10 amici Calneza.", "ENG", "DESC_ACHI_35", "21", "3", "9999"));
        Rows.Add(new TestiRow("Sfida 20 amici Calneza.", "ENG", "DESC_ACHI_36", "21", "3", "9999"));
        // Index 150, REGISTRATION_MAIL_REQUIREMENT, which is the first of the 11 rows between the
        // achievement descriptions and the unlocked descriptions.
        Rows.Add(new TestiRow("Ti invieremo il link di attivazione a questo indirizzo.", "We’ll send you the activation link at this address.", "Label descrittiva della necessità della mail", "55", "51", "9999"));
        Rows.Add(new TestiRow("Un utente si è già registrato con questo nome! Prova un altro username.", "A user has already registered with this name! Try another username.", "Errore dati già presenti.", "71", "67", "9999"));
        // Index 152, LOADING_LABEL. The same two texts also appear at indices 14 and 199, and each
        // copy belongs to a different key.
        Rows.Add(new TestiRow("Un attimo...", "A moment...", "Frase di loading generico", "12", "11", "9999"));
        // Index 153, STAT_0. The eight STAT rows run to index 160.
        Rows.Add(new TestiRow("Punteggio massimo", "Maximum score", "Punteggio massimo", "17", "13", "9999"));
        Rows.Add(new TestiRow("Numeri trovati in una partita", "Numbers found in a match", "Numeri trovati in una partita", "29", "24", "9999"));
        Rows.Add(new TestiRow("Vittorie di fila (Record)", "Wins in a row (Maximum)", "Vittorie di fila massimo", "25", "23", "9999"));
        Rows.Add(new TestiRow("Vittorie di fila (Attuali)", "Wins in a row (Current)", "Vittorie di fila attuali", "26", "23", "9999"));
        Rows.Add(new TestiRow("Catena piu lunga", "Longest chain", "Espressione piu lunga", "16", "13", "9999"));
        Rows.Add(new TestiRow("Vittorie", "Wins", "Vittorie", "8", "4", "9999"));
        Rows.Add(new TestiRow("Sconfitte", "Defeats", "Sconfitte", "9", "7", "9999"));
        Rows.Add(new TestiRow("Rating Massimo", "Maximum Rating", "Rating Massimo", "14", "14", "9999"));
        // Index 161, DESC_ACHI_0_UNLOCKED. Here the third string matches the key that reads the
        // row, unlike the description run above.
        Rows.Add(new TestiRow("Hai trovato 22 numeri in una singola manche. Sei rapido come un coniglio.", "You found 22 numbers in a single round. You're as fast as a rabbit.", "DESC_ACHI_0_UNLOCKED", "73", "67", "9999"));
        Rows.Add(new TestiRow("Hai trovato 25 numeri in una singola manche. Sei rapido come un cane da caccia.", "You found 25 numbers in a single round. You're as fast as a hunting dog.", "DESC_ACHI_1_UNLOCKED", "79", "72", "9999"));
        Rows.Add(new TestiRow("Hai trovato 28 numeri in una singola manche. Sei rapido come Robin Hood.", "You found 28 numbers in a single round. You're as fast as Robin Hood.", "DESC_ACHI_2_UNLOCKED", "72", "69", "9999"));
        Rows.Add(new TestiRow("Hai trovato 30 numeri in una singola manche. Sei rapido come un felino.", "You found 30 numbers in a single round. You're as fast as a feline.", "DESC_ACHI_3_UNLOCKED", "71", "67", "9999"));
        Rows.Add(new TestiRow("Hai trovato 35 numeri in una singola manche. Sei rapido come Flash!", "You found 35 numbers in a single round. You're as fast as Flash!", "DESC_ACHI_4_UNLOCKED", "67", "64", "9999"));
        Rows.Add(new TestiRow("Hai passato il corso base di Funb3rs, e hai trovato 10 numeri di seguito senza commettere errori.", "You passed the basic course of Funb3rs and you found 10 numbers in a row without making errors.", "DESC_ACHI_5_UNLOCKED", "97", "95", "9999"));
        Rows.Add(new TestiRow("Oramai sei il primo della classe, e hai trovato 15 numeri di seguito senza commettere errori.", "Now you're at the top of the class and you found 15 numbers in a row without making errors.", "DESC_ACHI_6_UNLOCKED", "93", "91", "9999"));
        Rows.Add(new TestiRow("Sei sulla strada per il successo, e hai trovato 20 numeri di seguito senza commettere errori.", "You're on the road to success and you found 20 numbers in a row without making errors.", "DESC_ACHI_7_UNLOCKED", "93", "86", "9999"));
        Rows.Add(new TestiRow("Conosci i numeri meglio dei tuoi amici, e hai trovato 25 numeri di seguito senza commettere errori.", "You know numbers better than your friends and you found 25 numbers in a row without making errors.", "DESC_ACHI_8_UNLOCKED", "99", "98", "9999"));
        Rows.Add(new TestiRow("C'è qualcosa che sfugge al tuo occhio? Hai trovato 30 numeri di seguito senza commettere errori.", "Does something escape your glance? You found 30 numbers in a row without making errors.", "DESC_ACHI_9_UNLOCKED", "96", "87", "9999"));
        Rows.Add(new TestiRow("Hai vinto 5 partite! Sarà stata bravura?", "You've won 5 matches! Is it a natural skill?", "DESC_ACHI_10_UNLOCKED", "40", "44", "9999"));
        Rows.Add(new TestiRow("Hai vinto 10 partite! Sei una promessa di Funb3rs.", "You've won 10 matches! You're a Funb3rs promise.", "DESC_ACHI_11_UNLOCKED", "50", "48", "9999"));
        Rows.Add(new TestiRow("Hai vinto 50 partite! I numeri non hanno segreti per te.", "You've won 50 matches! Numbers hold no secrets for you.", "DESC_ACHI_12_UNLOCKED", "56", "55", "9999"));
        Rows.Add(new TestiRow("Hai vinto 100 partite! La tua bravura traballa tra genio e follia.", "You've won 100 matches! Your skill lies between genius and madness.", "DESC_ACHI_13_UNLOCKED", "66", "67", "9999"));
        Rows.Add(new TestiRow("Hai vinto 1000 partite! Per te non è matematica, è magia.", "You've won 1000 matches! For you it's not math, but magic.", "DESC_ACHI_14_UNLOCKED", "57", "58", "9999"));
        Rows.Add(new TestiRow("Hai perso 5 partite, ma non demordere! Arriverà il tuo momento!", "You've lost 5 matches, but don't give up. Your time will come!", "DESC_ACHI_15_UNLOCKED", "63", "62", "9999"));
        Rows.Add(new TestiRow("Hai perso 10 partite. Sicuramente sei il matematico \"speciale\" della compagnia...", "You've lost 10 matches. You're surely the \"special\" mathematician of the group...", "DESC_ACHI_16_UNLOCKED", "81", "81", "9999"));
        Rows.Add(new TestiRow("Hai perso 50 partite. Hai provato Tetris?", "You've lost 50 matches. Ever tried Tetris?", "DESC_ACHI_17_UNLOCKED", "41", "42", "9999"));
        Rows.Add(new TestiRow("Hai perso 100 partite. Il destino è beffardo, vero?", "You've lost 100 matches. Is destiny mocking you?", "DESC_ACHI_18_UNLOCKED", "51", "48", "9999"));
        Rows.Add(new TestiRow("Hai perso 1000 partite. Puoi incolpare i game designer per questo affronto!", "You've lost 1000 matches. You can blame the game designers for this insult!", "DESC_ACHI_19_UNLOCKED", "75", "75", "9999"));
        Rows.Add(new TestiRow("Hai ottenuto una catena di 7 numeri, come in coda dal macellaio!", "You've obtained a chain of 7 numbers, like that time at the butcher's.", "DESC_ACHI_20_UNLOCKED", "64", "70", "9999"));
        Rows.Add(new TestiRow("Hai ottenuto una catena di 8 numeri, quasi come le dita delle mani!", "You've obtained a chain of 8 numbers, almost like your hands fingers!", "DESC_ACHI_21_UNLOCKED", "67", "69", "9999"));
        Rows.Add(new TestiRow("Hai ottenuto una catena di 9 numeri, come le cifre che contano!", "You've obtained a chain of 9 numbers, like digits that count!", "DESC_ACHI_22_UNLOCKED", "63", "61", "9999"));
        Rows.Add(new TestiRow("Hai ottenuto una catena di 10 numeri, come giocando con i serpenti su un vecchio cellulare!", "You've obtained a chain of 10 numbers, like playing snakes on an old mobile phone!", "DESC_ACHI_23_UNLOCKED", "91", "82", "9999"));
        Rows.Add(new TestiRow("Sai come renderti interessante! Hai sfidato un amico su Facebook.", "You know how to be interesting! You challenged a friend on FB!", "DESC_ACHI_24_UNLOCKED", "65", "62", "9999"));
        Rows.Add(new TestiRow("Sei un tipo simpatico! Hai sfidato 5 amici su Facebook.", "You're a likable type! You challenged 5 friends on FB!", "DESC_ACHI_25_UNLOCKED", "55", "54", "9999"));
        Rows.Add(new TestiRow("Ti piace attaccare bottone! Hai sfidato 10 amici su Facebook.", "You like chatting up people! You challenged 10 friends on FB!", "DESC_ACHI_26_UNLOCKED", "61", "61", "9999"));
        Rows.Add(new TestiRow("Non c'è festa se non sei presente! Hai sfidato 20 amici su Facebook.", "There's no party without you! You challenged 20 friends on FB!", "DESC_ACHI_27_UNLOCKED", "68", "62", "9999"));
        Rows.Add(new TestiRow("Hai invitato un amico in Funb3rs. Puoi fare di meglio!", "You invited 1 friend in Funb3rs. You can do better!", "DESC_ACHI_28_UNLOCKED", "54", "51", "9999"));
        Rows.Add(new TestiRow("Hai invitato 5 amici in Funb3rs; siete tutti in lista?", "You invited 5 friends in Funb3rs; you all on the list?", "DESC_ACHI_29_UNLOCKED", "54", "54", "9999"));
        Rows.Add(new TestiRow("Hai invitato 10 amici in Funb3rs; state riempiendo la sala!", "You invited 10 friends in Funb3rs; you're filling the hall!", "DESC_ACHI_30_UNLOCKED", "59", "59", "9999"));
        Rows.Add(new TestiRow("Hai invitato 20 amici in Funb3rs. Questo giro lo offri tu!", "You invited 20 friends in Funb3rs. You offer this round!", "DESC_ACHI_31_UNLOCKED", "58", "56", "9999"));
        Rows.Add(new TestiRow("Ti sei fatto una nuova amicizia, sfidando un amico Calneza.", "ENG", "DESC_ACHI_32_UNLOCKED", "57", "3", "9999"));
        Rows.Add(new TestiRow("Hai conosciuto un sacco di persone, sfidando 5 amici Calneza.", "ENG", "DESC_ACHI_33_UNLOCKED", "59", "3", "9999"));
        Rows.Add(new TestiRow("Hai più follower di un vip, sfidando 10 amici Calneza.", "ENG", "DESC_ACHI_34_UNLOCKED", "52", "3", "9999"));
        // Index 196, DESC_ACHI_35_UNLOCKED, the last unlocked description.
        Rows.Add(new TestiRow("Sei diventato l'anima del social network, sfidando 20 amici Calneza.", "ENG", "DESC_ACHI_35_UNLOCKED", "66", "3", "9999"));
        Rows.Add(new TestiRow("Username o password errati!", "Wrong username or password!", "Messaggio di errore in caso di login errato", "27", "27", "9999"));
        Rows.Add(new TestiRow("Informativa sulla privacy", "Privacy notice", "Label interattiva per informativa sulla privacy", "25", "14", "9999"));
        Rows.Add(new TestiRow("Un attimo...", "A moment...", "Frase di loading su registrazione", "12", "11", "9999"));
        Rows.Add(new TestiRow("Hai creato un account con successo!", "You successfully created an account!", "Feedback correttezza sulla procedura di registrazione", "35", "36", "9999"));
        Rows.Add(new TestiRow("IMPOSTAZIONI", "SETTINGS", "IMPOSTAZIONI", "12", "8", "9999"));
        Rows.Add(new TestiRow("NEGOZIO", "SHOP", "SHOP", "7", "4", "9999"));
        Rows.Add(new TestiRow("INFO", "INFO", "INFO", "4", "4", "9999"));
        Rows.Add(new TestiRow("Il tuo profilo", "Your profile", "Il tuo account", "14", "12", "9999"));
        Rows.Add(new TestiRow("Audio", "Audio", "Audio", "5", "5", "9999"));
        Rows.Add(new TestiRow("ON", "ON", "ON", "2", "2", "9999"));
        Rows.Add(new TestiRow("OFF", "OFF", "OFF", "3", "3", "9999"));
        Rows.Add(new TestiRow("Acquista", "Purchase", "Negozio", "8", "8", "9999"));
        Rows.Add(new TestiRow("Impostazioni", "Settings", "Impostazioni", "12", "8", "9999"));
        Rows.Add(new TestiRow("Aiuto", "Help", "Aiuto", "5", "4", "9999"));
        Rows.Add(new TestiRow("Tutorial", "Tutorial", "Tutorial", "8", "8", "9999"));
        Rows.Add(new TestiRow("Credits", "Credits", "Credits", "7", "7", "9999"));
        Rows.Add(new TestiRow("Profilo", "Profile", "Profilo", "7", "7", "9999"));
        Rows.Add(new TestiRow("MODIFICA PASSWORD", "CHANGE PASSWORD", "MODIFICA PASSWORD", "17", "15", "9999"));
        Rows.Add(new TestiRow("Nuova password", "New password", "Nuova password", "14", "12", "9999"));
        Rows.Add(new TestiRow("Ripeti nuova password", "Repeat new password", "Ripeti nuova password", "21", "19", "9999"));
        Rows.Add(new TestiRow("Avatar", "Avatar", "Avatar", "6", "6", "9999"));
        Rows.Add(new TestiRow("Scegli il tuo avatar", "Choose your avatar", "Scegli il tuo avatar", "20", "18", "9999"));
        Rows.Add(new TestiRow("Tema", "Theme", "Tema", "4", "5", "9999"));
        Rows.Add(new TestiRow("Scegli il tuo tema", "Choose your theme", "Scegli il tuo tema", "18", "17", "9999"));
        Rows.Add(new TestiRow("Disconnetti", "Logout", "Disconnetti", "11", "6", "9999"));
        Rows.Add(new TestiRow("Salva", "Save", "Salva", "5", "4", "9999"));
        Rows.Add(new TestiRow("Vuoi davvero disconnetterti?", "You really want to log out?", "Vuoi davvero disconnetterti?", "28", "27", "9999"));
        // Index 224, GENERAL_CONFIRM. Index 342 holds a similar yes text for SI, so each of the
        // two rows has to be edited on its own.
        Rows.Add(new TestiRow("Sì", "Yes", "Sì", "2", "3", "9999"));
        Rows.Add(new TestiRow("No", "No", "No", "2", "2", "9999"));
        Rows.Add(new TestiRow("Usa questo tema!", "Use this theme!", "Usa questo tema!", "16", "15", "9999"));
        Rows.Add(new TestiRow("Profilo salvato!", "Profile saved!", "Profilo salvato!", "16", "14", "9999"));
        Rows.Add(new TestiRow("Ci sono modifiche non salvate! Vuoi tornare indietro senza salvare?", "There are unsaved changes! Do you want to go back without saving?", "Ci sono modifiche non salvate! Vuoi tornare indietro senza salvare?", "67", "65", "9999"));
        Rows.Add(new TestiRow("Avatar di Facebook", "Facebook avatar", "Avatar di Facebook", "18", "15", "9999"));
        Rows.Add(new TestiRow("Usa l'avatar di Facebook", "Use the Facebook avatar", "Usa l'avatar di Facebook", "24", "23", "9999"));
        Rows.Add(new TestiRow("Informativa sulla privacy Facebook", "Facebook privacy notice", "Informativa sulla privacy Facebook", "34", "23", "9999"));
        Rows.Add(new TestiRow("Vuoi uscire dall'account Calneza e sfidare i tuoi amici su Facebook?", "Do you want to exit the Calneza account and challenge friends on FB?", "Vuoi uscire dall'account Calneza e sfidare i tuoi amici su Facebook?", "66", "66", "9999"));
        Rows.Add(new TestiRow("Trascina il dito per formare una catena. Tutte le cifre toccate vengono sommate.", "Drag your finger to form a chain. All the digits touched will be added together.", "Tutorial swipe sui numeri", "80", "80", "9999"));
        Rows.Add(new TestiRow("Cerca di ottenere il numero target!#Otterrai punti e un nuovo numero da raggiungere.", "Try to obtain the target number!#You'll score points and a new number to reach.", "Tutorial spiegazione UI", "84", "79", "9999"));
        Rows.Add(new TestiRow("Includi nella catena questi bonus per ottenere più punti.#DN = raddoppia i punti per un numero#TN = triplica i punti per un numero#DE = raddoppia i punti per una catena", "Include these bonuses in the chain to get more points.#DN = Double the points for a Number#TN = Triple the points for a Number#DE = Double the points for a Chain", "Tutorial bonus", "168", "161", "9999"));
        Rows.Add(new TestiRow("Sfida i tuoi amici all'ultima somma!\nAffronta tre manche per determinare chi è il migliore.", "Challenge your friends to the last sum!\nPlay three rounds to find out who's the best.", "Tutorial riassunto", "91", "85", "9999"));
        Rows.Add(new TestiRow("Funb3rs è un social game, quindi spargi la voce o cerca nuove amicizie in gioco!", "Funb3rs is a social game, so spread the word or find new friends to play with!", "Tutorial aiuti", "80", "78", "9999"));
        Rows.Add(new TestiRow("Dettaglio partite", "Matches details", "Pulsante informazioni addizionali su partite in statistiche", "17", "15", "9999"));
        Rows.Add(new TestiRow("Spendi", "Spend", "Tab acquisto contenuti nello shop", "6", "5", "9999"));
        Rows.Add(new TestiRow("Ottieni", "Get", "Tab acquisto mixi/crediti nello shop", "7", "3", "9999"));
        Rows.Add(new TestiRow("Gratis!", "Free!", "Label categoria item per guadagnare monete gratuitamente", "7", "5", "9999"));
        Rows.Add(new TestiRow("Pacchetti Monete", "Coin Packets", "Label categoria item per guadagnare crediti pagando", "16", "12", "9999"));
        Rows.Add(new TestiRow("Temi", "Themes", "Pulsante acquisto temi", "4", "6", "9999"));
        Rows.Add(new TestiRow("Avatar", "Avatar", "Pulsante acquisto avatar", "6", "6", "9999"));
        Rows.Add(new TestiRow("Statistiche", "Statistics", "Pulsante acquisto statistiche", "11", "10", "9999"));
        Rows.Add(new TestiRow("Pass and Play", "Pass & Play", "Pulsante acquisto P&P", "13", "11", "9999"));
        Rows.Add(new TestiRow("Sbloccare il tema {0} per {1} monete?", "Unlock theme {0} for {1} coins?", "Messaggio popup per acquistare un tema", "37", "31", "9999"));
        Rows.Add(new TestiRow("Hai sbloccato un nuovo tema! Bene!", "You unlocked a new theme! Good!", "Popup acquisto tema avvenuto", "34", "31", "9999"));
        Rows.Add(new TestiRow("Sbloccare il pacchetto {0} per {1} monete?", "Unlock packet {0} for {1} coins?", "Messaggio popup per acquistare un pacchetto di avatar", "42", "32", "9999"));
        Rows.Add(new TestiRow("Hai sbloccato una montagna di nuovi avatar! Ottimo!", "You unlocked a mountain of new avatars! Excellent!", "Popup acquisto avatar avvenuto", "51", "50", "9999"));
        Rows.Add(new TestiRow("Sblocca statistiche come l'andamento delle partite, le combinazioni migliori e lo storico delle tue sfide! Vuoi procedere?", "Unlock statistics: round performances, best combinations and the history of your matches! Do you want to continue?", "Messaggio popup per acquistare le statistiche", "122", "114", "9999"));
        Rows.Add(new TestiRow("Complimenti! Puoi ora visualizzare le tue statistiche!", "Compliments! You can now view your statistics!", "Popup acquisto statistiche avvenuto", "54", "46", "9999"));
        Rows.Add(new TestiRow("Sblocca la possibilità di giocare con i tuoi amici direttamente sullo stesso dispositivo! Vuoi procedere?", "Unlock the option of playing with your friends directly on the same device! Do you want to continue?", "Messaggio popup per acquistare pass&play", "105", "100", "9999"));
        Rows.Add(new TestiRow("Complimenti! Ora puoi giocare in modalità pass & play!", "Compliments! Now you can play in pass & play mode!", "Popup acquisto pass&play avvenuto", "54", "50", "9999"));
        Rows.Add(new TestiRow("Guarda un video", "Watch a video", "Bottone visualizzazione video pubblicitario", "15", "13", "9999"));
        Rows.Add(new TestiRow("Ti stai divertendo con Funb3rs? Lasciaci un parere!", "Are you having fun with Funb3rs? Leave us an opinion!", "Testo \"valuta questa app\"", "51", "53", "9999"));
        Rows.Add(new TestiRow("Splendido! Hai guadagnato {0} monete!", "Splendid! You earned {0} coins!", "Popup mixi/crediti ottenuti", "37", "31", "9999"));
        Rows.Add(new TestiRow("Acquistare il pacchetto con {0} per {1} monete?", "Purchase the packet with {0} for {1} coins?", "Messaggio popup per acquisto pacchetti di monete con denaro reale", "47", "43", "9999"));
        // Index 259, PRODUCER, the first credits row. Rows 259 to 309 follow the credits keys one
        // for one.
        Rows.Add(new TestiRow("CHAIRMAN", "CHAIRMAN", "PRODUCER", "8", "8", "9999"));
        Rows.Add(new TestiRow("Marco Bianchi", "Marco Bianchi", "Marco Bianchi", "15", "15", "9999"));
        Rows.Add(new TestiRow("empty", "ENG", "Paolo Conti", "5", "3", "9999"));
        Rows.Add(new TestiRow("ACCOUNT EXECUTIVE", "ACCOUNT EXECUTIVE", "ACCOUNT EXECUTIVE", "17", "17", "9999"));
        Rows.Add(new TestiRow("Stefano Moretti", "Stefano Moretti", "Stefano Moretti", "20", "20", "9999"));
        Rows.Add(new TestiRow("EXECUTIVE PRODUCER", "EXECUTIVE PRODUCER", "EXECUTIVE PRODUCER", "18", "18", "9999"));
        Rows.Add(new TestiRow("Franco Rinaldi", "Franco Rinaldi", "Andrea Galli", "15", "15", "9999"));
        Rows.Add(new TestiRow("empty", "ENG", "Matteo Ferri", "15", "3", "9999"));
        Rows.Add(new TestiRow("GAME LINE MANAGER", "GAME LINE MANAGER", "LINE MANAGER GAME", "17", "17", "9999"));
        Rows.Add(new TestiRow("Franco Rinaldi", "Franco Rinaldi", "Franco Rinaldi", "15", "15", "9999"));
        Rows.Add(new TestiRow("ART DIRECTOR", "ART DIRECTOR", "ART DIRECTOR", "12", "12", "9999"));
        Rows.Add(new TestiRow("Giorgio Serra", "Giorgio Serra", "Giorgio Serra", "15", "15", "9999"));
        Rows.Add(new TestiRow("VISUAL DESIGNER", "VISUAL DESIGNER", "VISUAL DESIGNER", "15", "15", "9999"));
        Rows.Add(new TestiRow("Simone Greco", "Simone Greco", "Simone Greco", "22", "22", "9999"));
        Rows.Add(new TestiRow("LEAD INTERACTION DESIGNER", "LEAD INTERACTION DESIGNER", "LEAD INTERACTION DESIGNER", "25", "25", "9999"));
        Rows.Add(new TestiRow("Fabio R. Costa", "Fabio R. Costa", "Fabio R. Costa", "16", "16", "9999"));
        Rows.Add(new TestiRow("INTERACTION DESIGNER", "INTERACTION DESIGNER", "INTERACTION DESIGNER", "20", "20", "9999"));
        Rows.Add(new TestiRow("Matteo Ferri", "Matteo Ferri", "Matteo Ferri", "12", "12", "9999"));
        Rows.Add(new TestiRow("LEAD SOFTWARE PROGRAMMER", "LEAD SOFTWARE PROGRAMMER", "LEAD SOFTWARE PROGRAMMER", "24", "24", "9999"));
        Rows.Add(new TestiRow("Enrico \"Zephyr\" Longo", "Enrico \"Zephyr\" Longo", "Enrico \"Zephyr\" Longo", "25", "25", "9999"));
        Rows.Add(new TestiRow("SOFTWARE PROGRAMMER", "SOFTWARE PROGRAMMER", "SOFTWARE PROGRAMMER", "19", "19", "9999"));
        Rows.Add(new TestiRow("Nicola \"Delta Blade\" Marchi", "Nicola \"Delta Blade\" Marchi", "Nicola \"Blade\" Marchi", "30", "30", "9999"));
        Rows.Add(new TestiRow("Pietro Rossetti", "Pietro Rossetti", "Pietro Rossetti", "15", "15", "9999"));
        Rows.Add(new TestiRow("SERVER PROGRAMMER", "SERVER PROGRAMMER", "SERVER PROGRAMMER", "17", "17", "9999"));
        Rows.Add(new TestiRow("Tommaso Neri", "Tommaso Neri", "Tommaso Neri", "18", "18", "9999"));
        Rows.Add(new TestiRow("Enrico \"Zephyr\" Longo", "Enrico \"Zephyr\" Longo", "Enrico \"Zephyr\" Longo", "25", "25", "9999"));
        Rows.Add(new TestiRow("COPYWRITER", "COPYWRITER", "COPYWRITER", "10", "10", "9999"));
        Rows.Add(new TestiRow("Carlo \"Quill\" Sartori", "Carlo \"Quill\" Sartori", "Carlo Sartori", "21", "21", "9999"));
        Rows.Add(new TestiRow("SOUND DESIGNER", "SOUND DESIGNER", "SOUND DESIGNER", "14", "14", "9999"));
        Rows.Add(new TestiRow("Riccardo T. Fontana", "Riccardo T. Fontana", "Riccardo T. Fontana", "14", "14", "9999"));
        Rows.Add(new TestiRow("QA", "QA", "QA", "2", "2", "9999"));
        Rows.Add(new TestiRow("Matteo Ferri", "Matteo Ferri", "Matteo Ferri", "12", "12", "9999"));
        Rows.Add(new TestiRow("MARKETING AND COMMUNICATION MANAGER", "MARKETING AND COMMUNICATION MANAGER", "MARKETING & COMMUNICATION MANAGER", "35", "35", "9999"));
        Rows.Add(new TestiRow("Laura Vitale", "Laura Vitale", "Laura Vitale", "12", "12", "9999"));
        Rows.Add(new TestiRow("FINANCE AND ADMINISTRATIVE OFFICE", "FINANCE AND ADMINISTRATIVE OFFICE", "FINANCE & ADMINISTRATIVE OFFICE", "33", "33", "9999"));
        Rows.Add(new TestiRow("Elena Mancini", "Elena Mancini", "Elena Mancini", "12", "12", "9999"));
        Rows.Add(new TestiRow("SPECIAL THANKS", "SPECIAL THANKS", "SPECIAL THANKS", "14", "14", "9999"));
        Rows.Add(new TestiRow("Alberto \"Echo\" Lombardi", "Alberto \"Echo\" Lombardi", "Alberto \"Echo\" Lombardi", "24", "24", "9999"));
        Rows.Add(new TestiRow("Sergio Pellegrini", "Sergio Pellegrini", "Sergio Pellegrini", "12", "12", "9999"));
        Rows.Add(new TestiRow("Tutti i Calneza testers", "All the Calneza testers", "Tutti i Calneza testers", "21", "21", "9999"));
        Rows.Add(new TestiRow("GUEST STARS", "GUEST STARS", "GUEST STARS", "11", "11", "9999"));
        Rows.Add(new TestiRow("Pixel Panda", "Pixel Panda", "Pixel Panda", "12", "12", "9999"));
        Rows.Add(new TestiRow("Starlight88", "Starlight88", "Starlight88", "10", "10", "9999"));
        Rows.Add(new TestiRow("Nimbus42", "Nimbus42", "Nimbus42", "7", "7", "9999"));
        Rows.Add(new TestiRow("Tundra", "Tundra", "Tundra", "5", "5", "9999"));
        Rows.Add(new TestiRow("DA UNA IDEA DI", "AN IDEA OF", "Un'idea di", "14", "10", "9999"));
        Rows.Add(new TestiRow("PORTATA ALLA LUCE DA", "BROUGHT TO LIGHT BY", "Coordinati da", "20", "19", "9999"));
        Rows.Add(new TestiRow("Paolo Conti", "Paolo Conti", "Paolo Conti", "14", "14", "9999"));
        Rows.Add(new TestiRow("e", "e", "Marco Bianchi", "1", "1", "9999"));
        Rows.Add(new TestiRow("Matteo Ferri", "Matteo Ferri", "Matteo Ferri", "12", "12", "9999"));
        // Index 309, the last row of the main credits run.
        Rows.Add(new TestiRow("Calneza e Studio Aurora presentano", "Calneza and Studio Aurora present", "Calneza e Studio Aurora presentano", "32", "31", "9999"));
        // Index 310, AIUTO. Both texts hold {0}, {1} and {2}, so formatting needs three arguments
        // in that order.
        Rows.Add(new TestiRow("Aiuto {0}/{1}: {2}", "Help {0}/{1}: {2}", "Label bottone aiuto", "18", "17", "9999"));
        Rows.Add(new TestiRow("STATISTICHE", "STATISTICS", "Label bottone statistiche", "11", "10", "9999"));
        Rows.Add(new TestiRow("RIVINCITA", "REMATCH", "Label bottone rivincita", "9", "7", "9999"));
        Rows.Add(new TestiRow("Messaggi:#{0}#Rating:#{1}", "Messages:#{0}#Rating:#{1}", "Palla crediti rating", "25", "25", "9999"));
        Rows.Add(new TestiRow(" Amicizia", "Friendship", "AGGIUNGI AGLI AMICI", "9", "10", "9999"));
        Rows.Add(new TestiRow("BLOCCA", "LOCK", "BLOCCA UTENTE", "6", "4", "9999"));
        Rows.Add(new TestiRow("SBLOCCA", "UNLOCK", "SBLOCCA UTENTE", "7", "6", "9999"));
        Rows.Add(new TestiRow("FACEBOOK", "FACEBOOK", "FACEBOOK_CAPS", "8", "8", "9999"));
        Rows.Add(new TestiRow("Ti piace Funb3rs? Lasciaci un parere!", "Do you like Funb3rs? Leave an opinion!", "Ti piace Funb3rs? Votalo!", "37", "38", "9999"));
        Rows.Add(new TestiRow("Vota ora!", "Vote now!", "Ok", "9", "9", "9999"));
        Rows.Add(new TestiRow("Magari più tardi", "Maybe later", "Dopo", "16", "11", "9999"));
        Rows.Add(new TestiRow("No, grazie", "No thanks", "Mai", "10", "9", "9999"));
        Rows.Add(new TestiRow("Devi eseguire il login con Facebook per questa funzionalità!", "You have to log in with Facebook for this feature!", "Messaggio \"necessario account fb\"", "60", "50", "9999"));
        // Index 323, POPUP_LOGGA_FB_SI. Index 326, three rows down, has identical texts for
        // POPUP_LOGGA_SI. The two rows are separate entries, and merging them would shift every
        // later key.
        Rows.Add(new TestiRow("Ok", "Ok", "Vai al login", "2", "2", "9999"));
        Rows.Add(new TestiRow("Annulla", "Cancel", "No grazie", "7", "6", "9999"));
        Rows.Add(new TestiRow("Devi eseguire il login per questa funzionalità!", "You have to log in for this feature!", "Messaggio \"necessario login\"", "47", "36", "9999"));
        Rows.Add(new TestiRow("Ok", "Ok", "Vai al login", "2", "2", "9999"));
        Rows.Add(new TestiRow("Annulla", "Cancel", "No grazie", "7", "6", "9999"));
        Rows.Add(new TestiRow("Sblocca le Statistiche di {0} e di tutti gli altri giocatori! Scopri le loro abilità e il loro andamento. Visita subito il negozio!", "Unlock {0} and other players stats! Find out their skills and trends. Visit the Shop right now!", "Visita lo shop per sbloccare le statistiche degli avversari; {0} è il giocatore appena selezionato", "131", "95", "9999"));
        Rows.Add(new TestiRow("Compra", "Buy", "Compra", "6", "3", "9999"));
        Rows.Add(new TestiRow("Guarda video", "Watch video", "Guarda video", "12", "11", "9999"));
        Rows.Add(new TestiRow("Ripristina acquisti", "Restore purchases", "Ripristina acquisto", "19", "17", "9999"));
        Rows.Add(new TestiRow("Annulla", "Cancel", "Annulla", "7", "6", "9999"));
        Rows.Add(new TestiRow("Non hai abbastanza monete! Vuoi comprarne?", "You don't have enough coins! Want to buy some?", "Non hai abbastanza monete! Vuoi comparne?", "42", "46", "9999"));
        Rows.Add(new TestiRow("L'acquisto non risulta! Se sei sicuro di averlo già acquistato contattaci!", "ENG", "L'acquisto non risulta! Se sei sicuro di averlo già acquistato contattaci!", "74", "3", "9999"));
        Rows.Add(new TestiRow("Aggiungimi agli amici!", "Add me to friends!", "Aggiungimi agli amici!", "22", "18", "9999"));
        Rows.Add(new TestiRow("CENTRO NOTIFICHE", "NOTIFICATIONS", "NOTIFICHE", "16", "13", "9999"));
        Rows.Add(new TestiRow("Nuove Notifiche", "New notifications", "Notifiche", "15", "17", "9999"));
        Rows.Add(new TestiRow("RICHIESTE DI AMICIZIA", "FRIEND REQUESTS", "RICHIESTE DI AMICIZIA", "21", "15", "9999"));
        Rows.Add(new TestiRow("ACCETTA", "ACCEPT", "ACCETTA", "7", "6", "9999"));
        Rows.Add(new TestiRow("Accettare la richiesta di amicizia?", "Accept the friend request?", "Accettare la richiesta di amicizia?", "35", "26", "9999"));
        Rows.Add(new TestiRow("Rifiutare la richiesta di amicizia?", "Reject the friend request?", "Rifiutare la richiesta di amicizia?", "35", "26", "9999"));
        // Index 342, read by SI, and the next row, 343, is read by NO.
        Rows.Add(new TestiRow("Si", "Yes", "Sì", "2", "3", "9999"));
        Rows.Add(new TestiRow("No", "No", "No", "2", "2", "9999"));
        Rows.Add(new TestiRow("Vuoi sbloccare il pass and play per {0} monete?", "Want to unlock pass & play for {0} coins?", "Vuoi comprare il pass and play per {0} monete?", "47", "41", "9999"));
        // Indices 345 to 347 hold the base, famous and flag pack names, and their descriptions
        // follow at 348 to 350.
        Rows.Add(new TestiRow("Base", "Basic", "nome avatar", "4", "5", "9999"));
        Rows.Add(new TestiRow("Famosi", "Famous", "nome avatar", "6", "6", "9999"));
        Rows.Add(new TestiRow("Bandiere", "Flags", "nome avatar", "8", "5", "9999"));
        // Index 348, base_RGBA32_DESC, three rows after its name row at 345.
        Rows.Add(new TestiRow("pacchetto base", "Basic packet", "descrizione avatar", "14", "12", "9999"));
        Rows.Add(new TestiRow("pacchetto famoso", "Famous packet", "descrizione avatar", "16", "13", "9999"));
        Rows.Add(new TestiRow("pacchetto bandiere", "Flags packet", "descrizione avatar", "18", "12", "9999"));
        Rows.Add(new TestiRow("Temi", "Themes", "bottone acquisto nello shop", "4", "6", "9999"));
        Rows.Add(new TestiRow("Avatar", "Avatar", "bottone acquisto nello shop", "6", "6", "9999"));
        Rows.Add(new TestiRow("Statistiche", "Statistics", "bottone acquisto nello shop", "11", "10", "9999"));
        Rows.Add(new TestiRow("Pass and Play", "Pass & Play", "bottone acquisto nello shop", "13", "11", "9999"));
        Rows.Add(new TestiRow("SCELTA AVATAR", "SELECT AVATAR", "SCELTA AVATAR", "13", "13", "9999"));
        Rows.Add(new TestiRow("Scegli Avatar", "Choose Avatar", "Scegli Avatar", "13", "13", "9999"));
        Rows.Add(new TestiRow("Disconnetti Account", "Log out", "Logout", "19", "7", "9999"));
        Rows.Add(new TestiRow("Salva", "Save", "Salva", "5", "4", "9999"));
        Rows.Add(new TestiRow("Nuova password", "New password", "Nuova password", "14", "12", "9999"));
        Rows.Add(new TestiRow("Ripeti password", "Repeat password", "Ripeti password", "15", "15", "9999"));
        Rows.Add(new TestiRow("MODIFICA PASSWORD", "CHANGE PASSWORD", "Modifica password", "17", "15", "9999"));
        Rows.Add(new TestiRow("AVATAR FACEBOOK", "FACEBOOK AVATAR", "AVATAR FACEBOOK", "15", "15", "9999"));
        Rows.Add(new TestiRow("Usa avatar Facebook", "Use Facebook avatar", "Usa avatar facebook", "19", "19", "9999"));
        Rows.Add(new TestiRow("POLICY FACEBOOK", "FACEBOOK POLICY", "POLICY FACEBOOK", "15", "15", "9999"));
        Rows.Add(new TestiRow("Informativa privacy Facebook", "Facebook privacy notice", "Informatica privacy Facebook", "28", "23", "9999"));
        Rows.Add(new TestiRow("Vuoi salvare le modifiche prima di tornare indietro?", "Do you want to save changes before going back?", "Hai fatto delle modifiche, vuoi tornare indietro senza salvare?", "52", "46", "9999"));
        Rows.Add(new TestiRow("Salvataggio", "Save", "Salvataggio", "11", "4", "9999"));
        Rows.Add(new TestiRow("Impostazioni salvate", "Settings saved", "Impostazioni salvate", "20", "14", "9999"));
        Rows.Add(new TestiRow("SCELTA TEMA", "SELECT THEME", "SCELTA TEMA", "11", "12", "9999"));
        Rows.Add(new TestiRow("Scegli tema", "Choose theme", "Scegli tema", "11", "12", "9999"));
        Rows.Add(new TestiRow("LOGOUT", "LOGOUT", "LOGOUT", "6", "6", "9999"));
        Rows.Add(new TestiRow("Disconnettersi dall'account Calneza?", "Log out of your Calneza account?", "Disconnettersi dall'account Calneza?", "34", "30", "9999"));
        Rows.Add(new TestiRow("Le password inserite nei campi sono diverse!", "The passwords entered are different!", "Le password inserite nei campi sono diverse!", "44", "36", "9999"));
        Rows.Add(new TestiRow("Ops! Qualcosa è andato storto. Le impostazioni non sono state salvate.", "Oops! Something went wrong. The settings were not saved.", "Ops! Qualcosa è andato storto. Le impostazioni non sono state salvate.", "70", "56", "9999"));
        Rows.Add(new TestiRow("Rivincita", "Rematch", "Rivincita", "9", "7", "9999"));
        Rows.Add(new TestiRow("Statistiche", "Statistics", "Statistiche", "11", "10", "9999"));
        Rows.Add(new TestiRow("Usa", "Use", "Usa", "3", "3", "9999"));
        Rows.Add(new TestiRow("Ottieni", "Get", "Ottieni", "7", "3", "9999"));
        Rows.Add(new TestiRow("Salvataggio...", "Saving...", "messaggio popup a tutto schermo", "14", "9", "9999"));
        Rows.Add(new TestiRow("Acquisto...", "Purchase...", "messaggio popup a tutto schermo", "11", "11", "9999"));
        Rows.Add(new TestiRow("Validazione acquisto...", "Validating purchase...", "messaggio popup a tutto schermo", "23", "22", "9999"));
        Rows.Add(new TestiRow("Non hai richieste di amicizia! Perché non aggiungi tu qualcuno?", "You have no friend requests! Why don't you add someone?", "Messaggio lista richieste amicizia vuota", "63", "55", "9999"));
        Rows.Add(new TestiRow("Non hai abbastanza monete! Accedi allo Shop per ottenerne altre.", "You don't have enough coins! Go to the Shop to get more.", "Non abbastanza monete per comprare", "64", "56", "9999"));
        Rows.Add(new TestiRow("Qualcosa è andato storto! La transazione non è stata eseguita", "Something went wrong! The transaction was not completed", "Messaggio errore generico", "61", "55", "9999"));
        Rows.Add(new TestiRow("Benvenuto in Funb3rs!", "Welcome to Funb3rs!", "Oggetto mail registrazione", "21", "19", "9999"));
        Rows.Add(new TestiRow("Ehi {0}!\n\nHai ricevuto questa mail di conferma per esserti registrato su Funb3rs con il tuo nuovo Calneza Account.\n[Tocca questo link] per attivare il tuo account e cominciare a giocare!\n\nSe non ti sei iscritto a Funb3rs, puoi ignorare questo messaggio. Oppure no: vieni a scoprire il nuovo social game dove i numeri la fanno da padrona!\nPer qualsiasi informazione, scrivici al [Supporto Calneza]!\n\nIl team Calneza", "Hey {0}!\n\nYou have received this email to confirm your registration on Funb3rs with your new Calneza Account.\n[Touch this link] to activate your account and start playing!\n\nIf you did not register with Funb3rs you can ignore this message. Or else: come and discover the new social game where numbers reign supreme!\nFor information, write to us at [Calneza Support]!\n\nThe Calneza team", "Corpo mail registrazione", "408", "377", "9999"));
        Rows.Add(new TestiRow("Complimenti!!\n\nHai registrato con successo il tuo account Calneza.\nNon vediamo l'ora di vederti in gioco!\n\nIl team Calneza", "Congratulations!\n\nYou successfully registered your Calneza account.\nWe can't wait to see you play!\n\nThe Calneza team", "Testo pagina per nuova registrazione", "118", "112", "9999"));
        Rows.Add(new TestiRow("Ehi, aspetta!\n\nIl tuo account Calneza risulta già registrato. Sei sicuro di non aver già aperto questo link e aver confermato la tua iscrizione?\nSe qualcosa non ti torna, scrivici al [Supporto Calneza]!\n\nIl team Calneza", "Hey, wait!\n\nYour Calneza account is already registered. Sure you didn't already open this link and confirm your registration?\nIf something isn't clear to you, write to us at [Supporto Calneza]!\n\nThe Calneza team", "Testo pagina per registrazione duplicata", "213", "205", "9999"));
        Rows.Add(new TestiRow("Qualcosa è andato storto!\n\nLa tua richiesta è già scaduta; da quanto tempo aspettavi di confermare la tua iscrizione?\nIscriviti nuovamente usando l'applicazone; riceverai una nuova mail di conferma con un link valido!\nSe qualcosa non ti torna, scrivici al [Supporto Calneza]!\n\nIl team Calneza", "Something went wrong!\n\nYour request already expired; how long were you waiting to confirm your registration?\nRegister again using the application; you'll receive a new confirmation email with a valid link!\nIf something isn't clear to you, write to us at [Supporto Calneza]!\n\nThe Calneza team", "Testo pagina per registrazione scaduta", "288", "287", "9999"));
        Rows.Add(new TestiRow("Video non disponibili al momento!", "No video available at the moment!", "Messaggio video non disponibili", "33", "33", "9999"));
        Rows.Add(new TestiRow("Complimenti! Hai guadagnato {0} monete!", "Compliments! You earned {0} coins!", "Messaggio video visualizzato", "39", "34", "9999"));
        // Index 392, QA_1, which sits here among registration and purchase texts because the enum
        // places the key here.
        Rows.Add(new TestiRow("Carlo \"Quill\" Sartori", "Carlo \"Quill\" Sartori", "Carlo Sartori", "21", "21", "9999"));
        Rows.Add(new TestiRow("INFORMATIVA PRIVACY", "PRIVACY NOTICE", "Label informativa della privacy alla registrazione", "19", "14", "9999"));
        Rows.Add(new TestiRow("Accetta", "Accept", "bottone accetta", "7", "6", "9999"));
        Rows.Add(new TestiRow("Vuoi sbloccare le statistiche per {0} monete?", "Want to unlock statistics for {0} coins?", "domanda compra statistiche", "45", "40", "9999"));
        Rows.Add(new TestiRow("CERCA UTENTE", "USER SEARCH", "titolo sezione ricerca utente", "12", "11", "9999"));
        Rows.Add(new TestiRow("Inserisci da 4 a 8 caratteri", "Enter from 4 to 8 characters", "Istruzioni per la ricerca utente", "28", "28", "9999"));
        Rows.Add(new TestiRow("CERCA", "SEARCH", "Bottone cerca", "5", "6", "9999"));
        Rows.Add(new TestiRow("Devi compilare tutti i campi!", "Complete all the fields!", "Messaggio di errore", "29", "24", "9999"));
        Rows.Add(new TestiRow("L'username contiene caratteri non validi!", "The username contains invalid characters!", "Messaggio di errore", "41", "41", "9999"));
        Rows.Add(new TestiRow("Utente non trovato!", "User not found!", "Messaggio di errore", "19", "15", "9999"));
        Rows.Add(new TestiRow("La password inserita non è corretta!", "The password entered is incorrect!", "Messaggio di errore", "36", "34", "9999"));
        Rows.Add(new TestiRow("Ops, qualcosa non va! C'è stato un errore, ma ci stiamo lavorando!", "Oops, there's been an error but we're working on it!", "Messaggio di errore", "66", "52", "9999"));
        Rows.Add(new TestiRow("Questo username esiste già...scegline un altro!", "This username already exists...pick another one!", "Messaggio di errore", "47", "48", "9999"));
        Rows.Add(new TestiRow("Questa e-mail è già in uso! Sicuro di non esserti già iscritto?", "This email is already in use! Sure you didn't already register?", "Messaggio di errore", "63", "63", "9999"));
        Rows.Add(new TestiRow("L'username deve essere tra 4 e 10 caratteri!", "The username must have 4 to 10 characters!", "Messaggio di errore", "44", "42", "9999"));
        Rows.Add(new TestiRow("Errore durante la registrazione, riprova!", "Error during registration, try again!", "Messaggio di errore", "41", "37", "9999"));
        Rows.Add(new TestiRow("La mail inserita non è valida!", "Invalid email address!", "Messaggio di errore", "30", "22", "9999"));
        Rows.Add(new TestiRow("GRAFICO", "GRAPH", "Label grafico", "7", "5", "9999"));
        Rows.Add(new TestiRow("Nessun utente trovato!", "No user found!", "Label nessun utente trovato", "22", "14", "9999"));
        // Index 411, TESTO_LOADING_0. Loading rows continue to 416, resume at 446 to 455 and end
        // with 497.
        Rows.Add(new TestiRow("Raddrizzando i numeri sulla griglia...", "Straightening numbers on the grid...", "testo sotto al loading", "38", "36", "72"));
        Rows.Add(new TestiRow("Piegando le rette sui grafici...", "Bending lines on the graphs...", "testo sotto al loading", "32", "30", "72"));
        Rows.Add(new TestiRow("Inventando obiettivi impossibili...", "Inventing impossible targets...", "testo sotto al loading", "35", "31", "72"));
        Rows.Add(new TestiRow("Chiudendo i depositi di monete...", "Closing the coin deposits...", "testo sotto al loading", "33", "28", "72"));
        Rows.Add(new TestiRow("Scaricando la batteria...", "Discharging the battery...", "testo sotto al loading", "25", "26", "72"));
        Rows.Add(new TestiRow("Ripassando le tabelline...", "Studying the times tables...", "testo sotto al loading", "26", "28", "72"));
        Rows.Add(new TestiRow("C'è un problema! Sembra che tu non sia connesso alla rete. Controlla le tue impostazioni!", "There's a problem! You seem not to be connected to the Internet. Check your settings!", "Messaggio di errore", "89", "85", "9999"));
        // Index 418, MATCH_POST_NAME. Its CAPTION and DESCRIPTION rows follow at 419 and 420, and
        // the DESCRIPTION takes {0} and {1}.
        Rows.Add(new TestiRow("Ho concluso una manche di Funb3rs!", "I completed a Funb3rs round!", "parametro post facebook", "34", "28", "9999"));
        Rows.Add(new TestiRow("Punteggio: {0}", "Score: {0}", "parametro post facebook", "14", "10", "9999"));
        Rows.Add(new TestiRow("Ho sfidato {0} in Funb3rs e ho totalizzato {1} punti in una manche. Vieni a sfidarmi!", "I challenged {0} in Funb3rs and I scored {1} points in a single round. Come challenge me!", "parametro post facebook", "85", "89", "9999"));
        Rows.Add(new TestiRow("Ho sbloccato un Achievement di Funb3rs!", "I unlocked a Funb3rs Achievement!", "parametro post facebook", "39", "33", "9999"));
        Rows.Add(new TestiRow("\"{0}\"", "\"{0}\"", "parametro post facebook (nome achi)", "5", "5", "9999"));
        Rows.Add(new TestiRow("Ho raggiunto un obiettivo importante: \"{0}\"", "I reached an important target: \"{0}\"", "parametro post facebook (desc achi)", "43", "36", "9999"));
        Rows.Add(new TestiRow("Ho concluso una partita di Funb3rs!", "I completed a Funb3rs match!", "parametro post facebook", "35", "28", "9999"));
        Rows.Add(new TestiRow("Punteggio: {0}", "Score: {0}", "parametro post facebook", "14", "10", "9999"));
        Rows.Add(new TestiRow("Ho sfidato {0} in una partita di Funb3rs e ho totalizzato {1} punti. Vieni a sfidarmi!", "I challenged {0} in a Funb3rs match and I scored {1} points. Come challenge me!", "parametro post facebook", "86", "79", "9999"));
        Rows.Add(new TestiRow("https://www.facebook.com/pages/Funb3rs/YOUR_PAGE_ID", "https://www.facebook.com/pages/Funb3rs/YOUR_PAGE_ID", "parametro post facebook", "54", "54", "9999"));
        Rows.Add(new TestiRow("Sblocca Pacchetto", "Unlock Packet", "scritta nello shop", "17", "13", "9999"));
        Rows.Add(new TestiRow("Disconnettersi dall'account Facebook?", "Log out of your Facebook account?", "Disconnettersi dall'account Facebook?", "37", "33", "9999"));
        Rows.Add(new TestiRow("GALLERIA AVATAR", "AVATAR GALLERY", "Label galleria avatar", "15", "14", "9999"));
        Rows.Add(new TestiRow("Stai per uscire da Funb3rs. Sei sicuro?", "You're about to exit Funb3rs. Are you sure?", "domanda app chiusa", "39", "43", "9999"));
        Rows.Add(new TestiRow("Ops! Qualcosa è andato storto. Transazione eseguita ma non validata. L'applicazione tenterà di validarla al prossimo login.", "Oops! Something went wrong. Transaction completed, but not validated. The application will try again at the next login.", "shop", "123", "119", "9999"));
        Rows.Add(new TestiRow("Complimenti! Hai appena comprato {0}.", "Compliments! You've just bought {0}.", "mess comprato", "37", "36", "9999"));
        Rows.Add(new TestiRow("Caricamento", "Loading", "mess loading", "11", "7", "9999"));
        Rows.Add(new TestiRow("Gioca con me!", "Play with me!", "parametro post facebook", "13", "13", "9999"));
        Rows.Add(new TestiRow("Sei stato sfidato su Funb3rs!", "You were challenged on Funb3rs!", "parametro post facebook", "29", "31", "9999"));
        Rows.Add(new TestiRow("Credi di essere all'altezza di una sfida con i tuoi amici? Entra in Funb3rs e dimostra di essere il migliore!", "You think you can measure up your friends? Come on in Funb3rs and prove who is the best with numbers!", "parametro post facebook", "109", "101", "9999"));
        Rows.Add(new TestiRow("Caratteri consentiti#A-Z, 0-9#min 4 max 8 (senza spazi)", "Allowed characters#A-Z, 0-9#min 4 max 8 (no spaces)", "Limite caratteri Username", "55", "51", "9999"));
        Rows.Add(new TestiRow("Caratteri consentiti#A-Z, 0-9#min 4 max 8 (senza spazi)", "Allowed characters#A-Z, 0-9#min 4 max 8 (no spaces)", "Limite caratteri PASSWORD", "55", "51", "9999"));
        Rows.Add(new TestiRow("C'è un problema! Sembra che tu non sia connesso alla rete. Controlla le impostazioni del tuo dispositivo!", "ENG", "messaggio errore", "105", "3", "9999"));
        Rows.Add(new TestiRow("Nessuno dei tuoi amici ha giocato a Funb3rs...", "None of your friends has played Funb3rs...", "Classifica Amici FB vuota", "46", "42", "9999"));
        Rows.Add(new TestiRow("Non hai nessun amico!#Usa un account Facebook per visualizzare qui i tuoi amici!", "You have no friend!#Use a Facebook account to view your friends here!", "Classifica Amici vuota", "80", "69", "9999"));
        Rows.Add(new TestiRow("Sei sicuro di voler abbandonare l'allenamento?", "Are you sure you want to leave the training?", "Conferma abbandona Allenamento", "46", "44", "9999"));
        Rows.Add(new TestiRow("DETTAGLIO VITTORIE - SCONFITTE", "DETAILS OF WINS - DEFEATS", "Label dettaglio partite", "30", "25", "9999"));
        Rows.Add(new TestiRow("V - S", "W - D", "Intestazione tabella per dettaglio partite", "5", "5", "9999"));
        // Index 446, TESTO_LOADING_6, the start of the second loading run.
        Rows.Add(new TestiRow("Riesumando il Teorema di Euclide...", "Resuscitating Euclid's Theorem...", "testo sotto al loading", "35", "33", "72"));
        Rows.Add(new TestiRow("Sommando 2+2...", "Adding 2+2...", "testo sotto al loading", "15", "13", "72"));
        Rows.Add(new TestiRow("Contattando Pitagora...", "Contacting Pythagoras...", "testo sotto al loading", "23", "24", "72"));
        Rows.Add(new TestiRow("Ribaltando i 6 e i 9...", "Flipping over 6 and 9...", "testo sotto al loading", "23", "24", "72"));
        Rows.Add(new TestiRow("Inserendo messaggi segreti...", "Entering secret messages...", "testo sotto al loading", "29", "27", "72"));
        Rows.Add(new TestiRow("Smussando gli angoli della griglia...", "Rounding the corners of the grid...", "testo sotto al loading", "37", "35", "72"));
        Rows.Add(new TestiRow("Colorando allegramente l'interfaccia...", "Brightly colouring the interface...", "testo sotto al loading", "39", "35", "72"));
        Rows.Add(new TestiRow("Arrotondando gli avatar...", "Rounding the avatars...", "testo sotto al loading", "26", "23", "72"));
        Rows.Add(new TestiRow("Mettendo al lavoro gli sviluppatori...", "Putting the developers to work...", "testo sotto al loading", "38", "33", "72"));
        Rows.Add(new TestiRow("Inventando scuse per il caricamento...", "Making up excuses for loading...", "testo sotto al loading", "38", "32", "72"));
        Rows.Add(new TestiRow("Se esci ora, i tuoi progressi non verranno salvati! Sei sicuro?", "If you quit now, your progress won't be saved. Are you sure?", "domanda uscita allenamento", "63", "60", "72"));
        Rows.Add(new TestiRow("ACCOUNT", "ACCOUNT", "header sezione statistiche per account", "7", "7", "9999"));
        Rows.Add(new TestiRow("Abbandonata!", "Abandoned!", "Info aggiuntiva sfida quando l'avversario abbandona", "12", "10", "9999"));
        Rows.Add(new TestiRow("Non hai amici Calneza! Cerca un utente e aggiungilo agli amici per giocare con lui!", "ENG", "Descriz in mancanza di amici calneza", "81", "3", "9999"));
        // Index 460, QA_2.
        Rows.Add(new TestiRow("Fabio R. Costa", "Fabio R. Costa", "Fabio R. Costa", "16", "16", "9999"));
        Rows.Add(new TestiRow("GENERAL MANAGER", "GENERAL MANAGER", "GENERAL MANAGER", "15", "15", "9999"));
        Rows.Add(new TestiRow("Andrea Galli", "Andrea Galli", "Andrea Galli", "11", "11", "9999"));
        Rows.Add(new TestiRow("Hai ottenuto 200", "You got 200", "Hai ottenuto 200", "16", "11", "9999"));
        Rows.Add(new TestiRow("Non hai sfidato nessuno di recente! Perchè non provi con un utente casuale?", "You haven't challenged anyone recently! Why not try with a random user?", "Descrizione in mancanza di utenti recenti", "75", "71", "9999"));
        Rows.Add(new TestiRow("Sfida un avversario recente", "Challenge a recent adversary", "Inizia partita con avversario recente", "27", "28", "9999"));
        Rows.Add(new TestiRow("RECENTI", "RECENT", "Label lista avversari recente", "7", "6", "9999"));
        Rows.Add(new TestiRow("http://cdn.shephertz.com/repository/files/YOUR_APP_KEY/YOUR_APP_ID/BASE.png", "http://cdn.shephertz.com/repository/files/YOUR_APP_KEY/YOUR_APP_ID/BASE.png", "IMMAGINE POST FB", "156", "156", "9999"));
        Rows.Add(new TestiRow("http://cdn.shephertz.com/repository/files/YOUR_APP_KEY/YOUR_APP_ID/BASE.png", "http://cdn.shephertz.com/repository/files/YOUR_APP_KEY/YOUR_APP_ID/BASE.png", "IMMAGINE POST FB", "156", "156", "9999"));
        Rows.Add(new TestiRow("Pacchetto sbloccato", "Packet unlocked", "PACCHETTO_SBLOCCATO", "19", "15", "9999"));
        Rows.Add(new TestiRow("Aggiornamento", "Update", "dicitura lista in aggiornamento", "13", "6", "9999"));
        Rows.Add(new TestiRow("IMPOSTAZIONI - FACEBOOK", "SETTINGS - FACEBOOK", "titolo sezione impostazioni con account fb", "23", "19", "9999"));
        Rows.Add(new TestiRow("IMPOSTAZIONI - CALNEZA", "SETTINGS - CALNEZA", "titolo sezione impostazioni con account calneza", "20", "16", "9999"));
        Rows.Add(new TestiRow("Ops! Qualcosa è andato storto. Controlla il tuo account google per accedere allo shop!", "Oops! Something went wrong. Check your Google account to access the shop!", "Shop non disponibile!", "86", "73", "9999"));
        Rows.Add(new TestiRow("ottenuto", "obtained", "Ottenuto", "8", "8", "9999"));
        Rows.Add(new TestiRow("a pagamento", "purchase", "a pagamento", "11", "8", "9999"));
        Rows.Add(new TestiRow(" +50", " +50", "REWARD_ACHI", "4", "4", "9999"));
        Rows.Add(new TestiRow("Bloccato? Ogni aiuto ti costa qualche moneta, ma ti suggerisce come trovare il numero che stai cercando!", "Stuck? Every help costs you some coins, but suggests how to find the number you are looking for!", "Tutorial sull'uso dell'aiuto ingame", "104", "96", "9999"));
        // Index 478, PRIVACY_URL. This is one of the rows whose first two strings differ by
        // language in more than wording.
        Rows.Add(new TestiRow("http://www.iubenda.com/privacy-policy/YOUR_POLICY_ID_IT", "https://www.iubenda.com/privacy-policy/YOUR_POLICY_ID_EN", "link informativa privacy", "44", "45", "9999"));
        Rows.Add(new TestiRow("TIMER", "TIMER", "Tutorial", "5", "5", "9999"));
        Rows.Add(new TestiRow("TARGET", "TARGET", "Tutorial", "6", "6", "9999"));
        Rows.Add(new TestiRow("PROGRESSO", "PROGRESS", "Tutorial", "9", "8", "9999"));
        Rows.Add(new TestiRow("PUNTEGGIO", "SCORE", "Tutorial", "9", "5", "9999"));
        Rows.Add(new TestiRow("COMBO", "COMBO", "Tutorial", "5", "5", "9999"));
        Rows.Add(new TestiRow("Utente 1", "User 1", "Tutorial", "8", "6", "9999"));
        Rows.Add(new TestiRow("Utente 2", "User 2", "Tutorial", "8", "6", "9999"));
        Rows.Add(new TestiRow("AIUTO", "HELP", "Tutorial", "5", "4", "9999"));
        Rows.Add(new TestiRow("Aiuto 1/4: 10", "Help 1/4: 10", "Tutorial", "13", "12", "9999"));
        // Index 488, UN_IDEA_DI_2.
        Rows.Add(new TestiRow("Marco Bianchi", "Marco Bianchi", "UN_IDEA_DI_2", "15", "15", "9,999"));
        Rows.Add(new TestiRow("Vuoi rimuovere tutte le sfide concluse dalla lista?", "Remove all the completed matches from the list?", "Domande di conferma", "51", "47", "9999"));
        Rows.Add(new TestiRow("Sblocca le tue Statistiche! Scopri le tue abilità, valuta il tuo andamento e vantati con i tuoi amici dei tuoi miglioramenti!", "Unlock your Statistics! Find out your skills, rate your trend and brag with your friends about your improvements!", "pressione stat se non sbloccate", "125", "113", "9999"));
        Rows.Add(new TestiRow("Sblocca la modalità Pass & Play dal negozio! Sfida un amico sul tuo dispositivo e scopri chi dei due è il migliore!", "Unlock Pass & Play game mode from the shop! Challenge a real-life friend on your device and find out who is the best!", "pressione pap se non sbloccate", "115", "117", "9999"));
        Rows.Add(new TestiRow("Negozio", "Shop", "desc", "7", "4", "9999"));
        Rows.Add(new TestiRow("Annulla", "Cancel", "desc", "7", "6", "9999"));
        Rows.Add(new TestiRow("Un'altra partita non ti farà male...#Sei sicuro di voler uscire?", "Another match won't harm...#Do you really want to quit?", "avviso uscita android", "64", "55", "9999"));
        // Index 495, animal_RGBA32, with its description directly after it at 496.
        Rows.Add(new TestiRow("Animali", "Animals", "nome avatar", "7", "7", "9999"));
        Rows.Add(new TestiRow("Pacchetto animali", "Animal bundle", "descrizione avatar", "17", "13", "9999"));
        // Index 497, TESTO_LOADING_16, the single row of the third loading run.
        Rows.Add(new TestiRow("Parlando del più e del meno...", "Chitchatting...", "testo sotto al loading", "30", "15", "72"));
        Rows.Add(new TestiRow("AIUTO", "HELP", "Rec", "5", "4", "72"));
        Rows.Add(new TestiRow("Ho dimenticato i miei dati!", "I forgot my login!", "Rec", "27", "18", "72"));
        Rows.Add(new TestiRow("Invia", "Send", "send", "5", "4", "72"));
        Rows.Add(new TestiRow("Scrivi la mail di registrazione per ricevere il tuo nickname e una nuova password!", "Write your registration mail to retrieve your nickname and a new password!", "mail", "82", "74", "72"));
        Rows.Add(new TestiRow("Recupero Dati...", "Retrieving your data...", "label caricamento durante recupero user e pass", "16", "23", "72"));
        Rows.Add(new TestiRow("La mail non risulta registrata. Sicuro sia corretta?", "We cannot recognize this e-mail. Have you spelled it correctly?", "feed errore su mail non riconosciuta", "52", "63", "72"));
        Rows.Add(new TestiRow("Mail inviata! Controlla la tua casella di posta per recuperare i tuoi dati.", "E-mail sent! Check your mailbox to retrieve your data.", "feed correttezza su recupero user e pass", "75", "54", "72"));
        Rows.Add(new TestiRow("La tua password risulta provvisoria! Scegli una nuova password da usare.", "You used a provisional password! Choose a new one to use henceforward.", "label spiegazione per modifica password provvisotira", "72", "70", "72"));
        Rows.Add(new TestiRow("Visualizza password", "Show password", "pass", "19", "13", "72"));
        Rows.Add(new TestiRow("Partita conclusa il:#{0}", "Match completed on:#{0}", "messaggio in riassunto", "24", "23", "32"));
        Rows.Add(new TestiRow("E' disponibile un aggiornamento per Funb3rs!#Scaricalo subito per poter giocare con tanti amici!", "An update is available for Funb3rs!#Download it now to play with a lot of new friends!", "messaggio update obbligatorio", "96", "86", "64"));
        Rows.Add(new TestiRow("Aggiorna", "Update", "label bottone conferma in popup update obbligatorio", "8", "6", "10"));
        Rows.Add(new TestiRow("Mie#statistiche", "My#stats", "label bottone", "15", "8", "10"));
        // Index 511, ALTRE_STAT_BUTTON, the last row before the item groups that start at 512.
        Rows.Add(new TestiRow("Statistiche#sfidanti", "Opponents#stats", "label bottone", "20", "15", "10"));
        // This is the first com_welvotia_funb3rs_* row, percorso3_INFO0 (512). From here the rows go
        // in threes, INFO0, INFO1, NOME, following the enum.
        Rows.Add(new TestiRow("Sei bloccato su un numero? Questo aiuto accenderà le caselle giuste per raggiungerlo e fare più punti!", "Stuck on a number? This power up will light the right tiles to reach it, and get maximum points!", "pagina descrizione item", "102", "96", "256"));
        // Index 513, percorso3_INFO1. The next row, 514, is percorso3_NOME.
        Rows.Add(new TestiRow("Potrai attivare questo aiuto TRE volte per MANCHE, contro qualsiasi avversario (non preoccuparti, non lo saprà mai!)", "You can activate this power up THREE times per ROUND, against everyone (don't worry, no one will know!)", "pagina descrizione item", "116", "103", "256"));
        Rows.Add(new TestiRow("Traccia numero,#3 per Manche", "Number trail,#3 per Round", "", "28", "25", ""));
        // Index 515, percorso6_INFO0. Its texts repeat those at 512, and both rows must stay,
        // because each one fills a slot that a key depends on.
        Rows.Add(new TestiRow("Sei bloccato su un numero? Questo aiuto accenderà le caselle giuste per raggiungerlo e fare più punti!", "Stuck on a number? This power up will light the right tiles to reach it, and get maximum points!", "pagina descrizione item", "102", "96", "256"));
        Rows.Add(new TestiRow("Potrai attivare questo aiuto SEI volte per PARTITA, contro qualsiasi avversario (non preoccuparti, non lo saprà mai!)", "You can activate this power up SIX times per GAME, against everyone (don't worry, no one will know!)", "pagina descrizione item", "117", "100", "256"));
        Rows.Add(new TestiRow("Traccia numero,#6 per Sfida", "Number trail,#6 per Game", "", "27", "24", ""));
        Rows.Add(new TestiRow("Guadagna una marea di punti raddoppiando il valore della prossima catena! Ti basterà attivare questo aiuto prima di tracciare la sequenza sulla griglia!", "Score a load of points by doubling the value of the next chain! You just have to activate this power up before drawing the next sequence on the matrix!", "pagina descrizione item", "152", "151", "256"));
        Rows.Add(new TestiRow("Potrai attivare questo aiuto TRE volte per MANCHE, contro qualsiasi avversario (non preoccuparti, non lo saprà mai!)", "You can activate this power up THREE times per ROUND, against everyone (don't worry, no one will know!)", "pagina descrizione item", "116", "103", "256"));
        Rows.Add(new TestiRow("Punti turbo,#3 per Manche", "Turbo score,#3 per Round", "", "25", "24", ""));
        Rows.Add(new TestiRow("Guadagna una marea di punti raddoppiando il valore della prossima catena! Ti basterà attivare questo aiuto prima di tracciare la sequenza sulla griglia!", "Score a load of points by doubling the value of the next chain! You just have to activate this power up before drawing the next sequence on the matrix!", "pagina descrizione item", "152", "151", "256"));
        Rows.Add(new TestiRow("Potrai attivare questo aiuto SEI volte per PARTITA, contro qualsiasi avversario (non preoccuparti, non lo saprà mai!)", "You can activate this power up SIX times per GAME, against everyone (don't worry, no one will know!)", "pagina descrizione item", "117", "100", "256"));
        Rows.Add(new TestiRow("Punti turbo,#6 per Sfida", "Turbo score,#6 per Game", "", "24", "23", ""));
        Rows.Add(new TestiRow("Hai bisogno di tirare il fiato? Usa questo aiuto per fermare il tempo per qualche secondo, trovare la combinazione giusta, e comporla appena il cronometro riparte!", "Need to catch your breath? Use this power up to freeze the countdown for a short time, find the right sequence, and draw it when the time restarts!", "pagina descrizione item", "163", "147", "256"));
        Rows.Add(new TestiRow("UNA volta per PARTITA, potrai fermare il cronometro per 10 secondi e valutare la prossima mossa...o bere un caffè!", "EACH GAME, you may freeze the countdown for 10 seconds and think about your next move...or have a coffee!", "pagina descrizione item", "114", "105", "256"));
        Rows.Add(new TestiRow("Stop al tempo!", "Time stop!", "", "14", "10", ""));
        Rows.Add(new TestiRow("Hai sempre sognato di congelare la griglia prima di giocare? Questo aiuto lo farà per te!", "Ever wanted to freeze the matrix before playing? This power up will do the work!", "pagina descrizione item", "89", "80", "256"));
        Rows.Add(new TestiRow("All'inizio di ogni MANCHE, avrai 10 secondi per studiare la griglia di gioco, prima che il cronometro parta. Usali saggiamente!", "At the beginning of each round, you'll get 10 seconds to study the game matrix, before the countdown begins. Use it wisely!", "pagina descrizione item", "127", "123", "256"));
        Rows.Add(new TestiRow("Griglia ghiacciata", "Frozen grid", "", "18", "11", ""));
        Rows.Add(new TestiRow("Hai toccato una cifra di troppo? Non preoccuparti! Con questo aiuto potrai tornare indietro di un tassello, ma solo uno!", "Slipped on an unwanted tile? Fear not! This power up will allow you to undo the action, dismissing the last pressed tile!", "pagina descrizione item", "120", "121", "256"));
        Rows.Add(new TestiRow("Ogni volta che ne avrai bisogno, riporta il dito sulla penultima casella su cui sei passato, e l'ultima sparirà magicamente.", "Whenever you need, move back your finger on the penultimate tile of your chain, and the last one (but just that!) will be magically deselected.", "pagina descrizione item", "124", "143", "256"));
        Rows.Add(new TestiRow("Torna indietro!", "Undo!", "", "15", "5", ""));
        Rows.Add(new TestiRow("Vuoi sapere tutto su un avversario prima di sfidarlo? Scoprire se sta migliorando o se ha sfidato qualcuno che conosci?", "Want to know everything about players before throwing down the gauntlet? Or find out their skill, or who are challenging? ", "pagina descrizione item", "119", "122", "256"));
        Rows.Add(new TestiRow("Sblocca le sue statistiche e potrai scoprire quanto è forte!", "Unlock opponents' stats and find out how good they are!", "pagina descrizione item", "60", "55", "256"));
        Rows.Add(new TestiRow("Statistiche avversari", "Opponents' stats", "", "21", "16", ""));
        Rows.Add(new TestiRow("Perchè giocare con un amico online quando potresti farlo dal vivo?", "Why play online with a friend when you two could be playing on the same couch?", "pagina descrizione item", "66", "78", "256"));
        Rows.Add(new TestiRow("Sblocca la modalità Pass & Play! Sfida un amico sul tuo dispositivo e scopri chi dei due è il migliore!", "Unlock Pass & Play game mode! Challenge a real-life friend on your device and find out who is the best!", "pagina descrizione item", "103", "103", "256"));
        Rows.Add(new TestiRow("Pass&Play", "Pass&Play", "", "9", "9", ""));
        Rows.Add(new TestiRow("Non c'è limite alle frasi che vorresti scrivere ai tuoi amici?", "Your desire to spread messages to your friends knows no limits?", "pagina descrizione item", "62", "63", "256"));
        Rows.Add(new TestiRow("Attiva la chat illimitata; potrai scrivere quando e quanto vorrai. Non è meraviglioso?", "Unlock the unlimited chat; you'll be able to chat whenever you feel it. Isn't that beautiful?", "pagina descrizione item", "86", "93", "256"));
        Rows.Add(new TestiRow("Chat illimitata", "Unlimited Chat", "", "15", "14", ""));
        Rows.Add(new TestiRow("Basta con i soliti avatar! Accresci la tua collezione di avatar con questo pacchetto: sceglierne solo uno non sarà facile!", "Enough with those pesky avatars! Enrich your avatar collection with this packet: choosing just one won't be easy!", "pagina descrizione item", "122", "113", "256"));
        Rows.Add(new TestiRow("Orsi, coccodrilli, scimmie e altro ancora. Se ha quattro zampe, qui lo troverai!", "Bears, crocodiles, monkeys and more. If it has four legs, we have it!", "pagina descrizione item", "80", "69", "256"));
        Rows.Add(new TestiRow("Avatar animali", "Animals avatars", "", "14", "15", ""));
        Rows.Add(new TestiRow("Basta con i soliti avatar! Accresci la tua collezione di avatar con questo pacchetto: sceglierne uno non sarà facile!", "Enough with those pesky avatars! Enrich your avatar collection with this packet: choosing just one won't be easy!", "pagina descrizione item", "117", "113", "256"));
        Rows.Add(new TestiRow("Enigmisti, lupi blu, anfibi mascherati e altro ancora. Quanti volti riuscirai a riconoscere?", "Yellow servants, blue wolves, masked amphibious and more. Enrich your avatar collection with this packet: choosing just one won't be easy!", "pagina descrizione item", "92", "138", "256"));
        Rows.Add(new TestiRow("Avatar famosi", "Famous avatars", "", "13", "14", ""));
        Rows.Add(new TestiRow("Basta con i soliti avatar! Accresci la tua collezione di avatar con questo pacchetto: sceglierne uno non sarà facile!", "Enough with those pesky avatars! Enrich your avatar collection with this packet: choosing just one won't be easy!", "pagina descrizione item", "117", "113", "256"));
        Rows.Add(new TestiRow("Non importa dove vivi o da dove provieni: qui troverai la bandiera che cerchi! Accresci la tua collezione di avatar con questo pacchetto: sceglierne uno non sarà facile!", "Doesn't matter where you live or where are you from: there's a load of flags here! Enrich your avatar collection with this packet: choosing just one won't be easy!", "pagina descrizione item", "169", "163", "256"));
        // Index 550, CHAT_NO_PLAYERS, placed between avatar2_INFO1 (549) and avatar2_NOME (552) to
        // match the enum.
        Rows.Add(new TestiRow("Questa è la chat di Funb3rs!#Vuoi parlare con qualcuno? Sfidalo subito a giocare con te!", "This is Funb3rs chat!#Want to talk with somebody? Challenge someone right now!", "Label chat vuota per mancanza di giocatori", "88", "78", ""));
        // Index 551, CHAT_NO_MSGHISTORY. It takes one {0} placeholder in each language.
        Rows.Add(new TestiRow("Non perdere tempo, scrivi a {0}!", "Don't waste your time, write now to {0}!", "Label storico chat ancora vuoto, {0} utente scelto", "32", "40", ""));
        // This row is com_welvotia_funb3rs_avatar2_NOME (552). It comes after the two chat rows, not
        // right after avatar2_INFO1.
        Rows.Add(new TestiRow("Avatar bandiere", "Flags avatars", "noem", "15", "13", "256"));
        // Index 553, SHOP_SEZIONE_FEATURE. The next row is SHOP_SEZIONE_AIUTI at 554.
        Rows.Add(new TestiRow("Feature", "Features", "", "7", "8", ""));
        Rows.Add(new TestiRow("Aiuti", "Powerups", "", "5", "8", ""));
        Rows.Add(new TestiRow("BENVENUTO IN FUNB3RS!", "WELCOME TO FUNB3RS!", "", "21", "19", ""));
        Rows.Add(new TestiRow("versione 2.0", "update 2.0", "", "12", "10", ""));
        Rows.Add(new TestiRow("Popolo di Funb3rs! L'aggiornamento alla v. 2.0 introduce grandi novità al gameplay, perciò tieniti forte!#Ecco cosa è cambiato:##- Aiuti. Scatenati con cinque tipi diversi di aiuto in gioco!#- Chat. Cosa c'è di meglio di fare due chiacchiere tra una partita e l'altra?#- Meno problemi. Abbiamo migliorato la stabilità dell'applicazione.", "People of Funb3rs! The update to version 2.0 brings great news for gameplay, so brace yourselves!#Here is what you need to know:##- Powerups. Have fun with five different in game powerups!#- Chat. What's better than chitchatting between rounds?#- Less issues. We increased the overall stability.", "", "336", "295", ""));
        Rows.Add(new TestiRow("Abbiamo inoltre cambiato alcuni Termini nelle Condizioni d'uso. Perchè non ci dai un'occhiata?", "We also changed some of our Terms and Conditions. Why don't you take a peek?", "", "94", "76", ""));
        // This row is com_welvotia_funb3rs_video_NOME (559). For video the name comes before INFO0
        // and INFO1, unlike the groups above.
        Rows.Add(new TestiRow("Niente pubblicita'", "No ADs", "", "18", "6", ""));
        // Index 560, video_INFO0, which follows the name row at 559 for this group.
        Rows.Add(new TestiRow("Niente più video pubblicitari a fine partita, più tempo per giocare!", "No videos after gameplay, more time to play!", "", "68", "44", ""));
        Rows.Add(new TestiRow("Con questo acquisto, nessun video pubblicitario sarà visualizzato alla fine delle tue partite. Nessuno.", "With this purchase, no AD video will be shown after your game end. No one.", "", "103", "74", ""));
        // Index 562, AIUTI_NEXT_ROUND, the first row after the video group.
        Rows.Add(new TestiRow("AIUTI NELLA PROSSIMA MANCHE", "NEXT ROUND POWERUPS", "", "27", "19", ""));
        Rows.Add(new TestiRow("Vuoi saperne di più sugli aiuti?#Visita il Negozio dalle Impostazioni di gioco!", "Want to know more about powerups?#Look for the Shop inside game Settings!", "", "80", "73", ""));
        Rows.Add(new TestiRow("AIUTI", "POWER UPS", "", "5", "9", ""));
        Rows.Add(new TestiRow("NUOVA PARTITA", "NEW MATCH", "", "13", "9", ""));
        Rows.Add(new TestiRow("LISTA", "LIST", "", "5", "4", ""));
        // Index 567, AIUTO_0_CORTO, the short hint for undo. The short hints run through 571 in
        // the order undo, frozen grid, turbo, trail, time stop.
        Rows.Add(new TestiRow("Torna indietro di una casella!", "Deselect the last tile!", "", "30", "23", ""));
        Rows.Add(new TestiRow("Studia la matrice prima che parta il cronometro!", "Study the game grid before the timer starts!", "", "48", "44", ""));
        Rows.Add(new TestiRow("Raddoppia il punteggio della prossima combinazione!", "Double the score of the next chain!", "", "51", "35", ""));
        Rows.Add(new TestiRow("Mostra la migliore combinazione per il numero attuale!", "Show the best trail for the current number!", "", "54", "43", ""));
        Rows.Add(new TestiRow("Blocca il cronometro per qualche secondo!", "Freezes the countdown for some seconds!", "", "41", "39", ""));
        // Index 572, AIUTO_0_NOME, the undo title. It is exactly five rows after its short hint,
        // and the same gap holds for all five pairs.
        Rows.Add(new TestiRow("TORNA INDIETRO", "UNDO", "", "14", "4", ""));
        Rows.Add(new TestiRow("GRIGLIA GHIACCIATA", "FROZEN GRID", "", "18", "11", ""));
        Rows.Add(new TestiRow("PUNTI TURBO", "TURBO SCORE", "", "11", "11", ""));
        Rows.Add(new TestiRow("TRACCIA NUMERO", "NUMBER TRAIL", "", "14", "12", ""));
        Rows.Add(new TestiRow("STOP AL TEMPO", "TIME STOP", "", "13", "9", ""));
        Rows.Add(new TestiRow("Stanco di centellinare i messaggi di chat? Visita il Negozio e sblocca la chat illimitata!", "Tired to eke out chat messages? Go to the Shop and get unlimited messages!", "", "90", "74", ""));
        // Index 578, INTERACTION_DESIGNER_1, a credits row that lies among power-up rows.
        Rows.Add(new TestiRow("Carlo \"Quill\" Sartori", "Carlo \"Quill\" Sartori", "", "", "", ""));
        // Index 579, POPUP_STATISTICHE_GENERAL. Unlike POPUP_STATISTICHE at 328, this text has no
        // placeholder.
        Rows.Add(new TestiRow("Sblocca le Statistiche di tutti gli altri giocatori! Scopri le loro abilità e il loro andamento. Visita subito il negozio!", "Unlock other players stats! Find out their skills and trends. Visit the Shop right now!", "", "122", "87", "9999"));
        Rows.Add(new TestiRow("Guida agli aiuti", "Powerup how-to", "", "16", "14", ""));
        // Index 581, TUTORIAL_HELP_PERCORSO. Rows 581 to 585 go trail, turbo, timeout, freeze,
        // undo.
        Rows.Add(new TestiRow("Ogni volta che userai questo aiuto, verrà automaticamente tracciato il percorso migliore per ottenere il numero che stai cercando. Trascina il dito sulle caselle colorate per passare al numero successivo.", "Whenever you activate this power up, a coloured trail will appear on the best route to achieve the current number. Trace those tiles with the finger to move on the next number.", "", "204", "176", ""));
        Rows.Add(new TestiRow("Quando attiverai questo aiuto, la prossima catena che farai ti frutterà il doppio dei punti. Non preoccuparti, se dovessi sbagliare: non perderai il bonus.", "When this power up is selected, you will get a doubled score for your next chain. Don't worry, if you make a mistake: you won't lose this bonus.", "", "155", "144", ""));
        Rows.Add(new TestiRow("All'attivazione di questo aiuto, il cronometro si bloccherà per 10 secondi, dandoti il tempo di studiare la griglia. Attendi che l'effetto finisca, prima di tracciare una nuova catena.", "Upon activating this power up, the countdown will be frozen for 10 seconds, allowing to study the game grid. Wait for the effect to complete, then make your next move.", "", "184", "167", ""));
        Rows.Add(new TestiRow("All'inizio di ogni manche, se possiederai questo aiuto, prima che il cronometro parta, avrai 10 secondi per studiare la griglia. L'effetto sarà automatico.", "At the beginning of each round, if you purchased this power up, you'll get 10 seconds to study the game matrix, before the countdown begins. This is an automatic effect.", "", "155", "169", ""));
        Rows.Add(new TestiRow("Se possiederai questo aiuto, ogni volta che traccerai una catena, potrai tornare indietro di una casella (solo l'ultima) per toglierla dal conteggio per il numero corrente. Dovrai solo riportare il dito sulla penultima casella su cui sei passato.", "If you purchased this power up, whenever you are making a chain, you can deselect its last tile (but only the last), so it won't be counted for the current number. You will need to move back your finger on the penultimate tile of your chain.", "", "246", "241", ""));
        // Index 586, RIASSUNTO_ROUND_1. Rows 587 and 588 hold rounds 2 and 3.
        Rows.Add(new TestiRow("Manche 1", "Round 1", "", "", "", ""));
        Rows.Add(new TestiRow("Manche 2", "Round 2", "", "", "", ""));
        Rows.Add(new TestiRow("Manche 3", "Round 3", "", "", "", ""));
        // Index 589, percorso3_NOMEINFOPAGE. From here the fourteen title rows follow the item
        // groups in order, one per group, up to video at 602.
        Rows.Add(new TestiRow("TRACCIA NUMERO TRE PER MANCHE", "NUMBER TRAIL THREE PER ROUND", "", "", "", ""));
        Rows.Add(new TestiRow("TRACCIA NUMERO SEI PER SFIDA", "NUMBER TRAIL SIX PER GAME", "", "", "", ""));
        Rows.Add(new TestiRow("PUNTI TURBO TRE PER MANCHE", "TURBO SCORE THREE PER ROUND", "", "", "", ""));
        Rows.Add(new TestiRow("PUNTI TURBO SEI PER SFIDA", "TURBO SCORE SIX PER GAME", "", "", "", ""));
        Rows.Add(new TestiRow("STOP AL TEMPO", "TIME STOP", "", "", "", ""));
        Rows.Add(new TestiRow("GRIGLIA GHIACCIATA", "FROZEN GRID", "", "", "", ""));
        Rows.Add(new TestiRow("TORNA INDIETRO", "UNDO", "", "", "", ""));
        Rows.Add(new TestiRow("STATISTICHE AVVERSARI", "OPPONENTS' STATS", "", "", "", ""));
        Rows.Add(new TestiRow("PASS AND PLAY", "PASS AND PLAY", "", "", "", ""));
        Rows.Add(new TestiRow("CHAT ILLIMITATA", "UNLIMITED CHAT", "", "", "", ""));
        Rows.Add(new TestiRow("AVATAR ANIMALI", "ANIMALS AVATARS", "", "", "", ""));
        Rows.Add(new TestiRow("AVATAR FAMOSI", "FAMOUS AVATARS", "", "", "", ""));
        // Index 601, avatar2_NOMEINFOPAGE. In this title run avatar2 is in line with its group
        // order, unlike avatar2_NOME above.
        Rows.Add(new TestiRow("AVATAR BANDIERE", "FLAGS AVATARS", "", "", "", ""));
        // Index 602, video_NOMEINFOPAGE, the last item title row.
        Rows.Add(new TestiRow("NIENTE PUBBLICITA'", "NO ADS", "", "", "", ""));
        // Index 603, ROUND_LABEL_NERA, the last row, which brings Rows.Count to 604, one row for
        // each enum member.
        Rows.Add(new TestiRow("MANCHE", "ROUND", "", "", "", ""));
	}

    /// <summary>
    /// Fetches a row from the Testi data set given a rowID enum.
    /// </summary>
    /// <param name="rowID">A valid rowID as an enum, which is equivalent to the index in the enum.</param>
    /// <returns>A TestiRow row or null.</returns>
    public TestiRow GetRow(rowIds rowID) {
        // Starts as null and stays null when the catch clause handles an exception, so null is
        // what the caller then gets back.
        TestiRow testiRow = null;
        try {
            // The cast yields the member's declared position, which is also its row index. For
            // example, GetRow(rowIds.SI) reads Rows[342]. Every declared member lies in 0 to 603
            // and Rows has 604 entries, so each declared member reaches a row as long as nothing
            // adds to or removes from the public Rows list.
            testiRow = Rows[(int)rowID];
        } catch (System.Collections.Generic.KeyNotFoundException) {
        }
        // Returns the same shared row object held in Rows, so the caller reads the singleton's
        // data directly.
        return testiRow;
    }

    /// <summary>
    /// Fetches a row from the Testi data set given a rowID enum.
    /// </summary>
    /// <param name="rowString">A valid rowID as a string, which is equivalent to the index in the enum.</param>
    /// <returns>A TestiRow row or null.</returns>
    public TestiRow GetRow(string rowString) {
        // Starts as null and stays null when parsing or indexing fails with an exception the catch
        // clause handles.
        TestiRow testiRow = null;
        try {
            // Enum.Parse with this overload matches member names exactly, so "si" does not find SI
            // and throws ArgumentException, leaving the result null. A null string throws
            // ArgumentNullException, which derives from ArgumentException and so is handled the
            // same way. Numeric text is accepted: "342" gives the value 342, which is SI.
            rowIds rowID = (rowIds)System.Enum.Parse(typeof(rowIds), rowString);
            // A numeric string outside 0 to 603, such as "604" or "-1", still parses, because
            // Enum.Parse does not require a declared value. The list indexer then throws
            // ArgumentOutOfRangeException, which also derives from ArgumentException, so the
            // method returns null.
            testiRow = Rows[(int)rowID];
        } catch (System.ArgumentException) {
        }
        // Returns the row for a parsed name or number, or null when either step threw an
        // ArgumentException or one of its subclasses.
        return testiRow;
    }
}

} // end namespace
