/*
 * Holds the game's player-facing text and its per-level numbers as public static arrays, all
 * filled by static field initializers when the class is first used. Every one-dimensional text
 * array holds eight entries in one fixed language order: English, French, Italian, German,
 * Spanish, Dutch, Danish, Swedish. The same index therefore picks the same language in every
 * table. The two-dimensional tables take a row (a level or a world) first and the language second.
 * The three int arrays at the end have fifteen entries each, matching the fifteen rows of
 * levelNames. Nothing here chooses a language or fills in tokens such as <NUMBER> or %1%; callers
 * pick the index and do any substitution themselves.
 */
using UnityEngine;

/// <summary>
/// The class has only static members but is not declared static, so new Consts() compiles and
/// yields an object with no state of its own. Its fields are public and not readonly. Assigning a
/// new array to a field, or changing one element, changes what every caller sees for the rest of
/// the run.
/// </summary>
public class Consts {

	/// <summary>
	/// Ink hint, one entry per language. Each translation keeps the § character where the thing to
	/// collect is named; a new translation should keep it in the same role so all languages carry
	/// the same marker. The \n sequences are hard line breaks placed per language, so each language
	/// wraps at different points.
	/// </summary>
	public static string[] hint_pickupInkToDraw = new string[] {
		"The Magic Marker needs ink to draw! \nCollect § to fill it up!",
		"Le marqueur magique a besoin d’encre pour dessiner ! \nRamasse § pour le remplir !",
		"Il Pennarello magico ha bisogno di inchiostro per disegnare! \nRaccogli § per riempirlo!",
		"Der Magic Marker braucht Tinte, um zu malen! Du brauchst §, um ihn aufzufüllen!",
		"¡El rotulador mágico necesita tinta! \n¡Recoge § para llenarlo!",
		"Je hebt inkt nodig om met de Magic Marker te kunnen tekenen! Verzamel § om de Marker te vullen!",
		"Den magiske tus har brug for blæk! \nSaml § for at fylde den op!",
		"Den magiska pennan behöver bläck för att kunna rita! \n\nSamla § för att fylla den!"
	};
	
	public static string[] hint_aToDFraw = new string[] {
		"To draw,\nhold 'Left Mouse button'\nTo erase,\nhold 'Right Mouse button' \nor \"Q\"!",
		"Pour dessiner, maintiens le bouton gauche de la souris\u00A0\nenfoncé.\nPour effacer, maintiens \"Q\"\nou le bouton droit de la souris\u00A0enfoncé !",
		"Per disegnare,\ntieni premuto il pulsante sinistro del mouse\nPer cancellare,\ntieni premuto il pulsante destro del mouse o \"Q\"!",
		"Zeichnen:\n'Linke Maustaste' \ngedrückt halten\nLöschen:\n'Rechte Maustaste' oder \"Q\" \ngedrückt halten!",
		"Para dibujar, mantén pulsado el \"botón primario del ratón\".\n¡Para borrar, mantén pulsado \nel \"botón secundario del ratón\" o \"Q\"!",
		"Tekenen: 'linkermuisknop' \ningedrukt houden.\n\nGummen: 'rechtermuisknop' \nof \"Q\" \ningedrukt houden!",
		"For at tegne,\nbrug venstre museknap.\nFor at slette,\nbrug højre museknap eller \"Q\".",
		"Rita genomnatt hålla ned \u000Bänster musknapp\n\nSudda genom att hålla ned \nhöger musknapp eller \"Q\"!"
	};
	
	/// <summary>
	/// Hint that ties the amount of ink used to a drawing's weight and its drawing height to how
	/// hard it falls. It is only text: no weight or height rule is computed or enforced in this
	/// class.
	/// </summary>
	public static string[] hint_weight = new string[] {
		"The more ink you use, the heavier your drawing will be. The higher you draw, the harder it falls!",
		"Plus tu utilises d’encre, plus ton dessin est lourd. Plus tu dessines en hauteur, plus il tombe lourdement !",
		"Più inchiostro usi, più il tuo disegno sarà pesante. Maggiore sarà l’altezza del tuo disegno, maggiore sarà il peso con cui cadrà!",
		"Je mehr Tinte du verwendest, desto schwerer wird deine Zeichnung. Je höher du zeichnest, desto tiefer fällt sie!",
		"Cuanta más tinta uses, más pesado será el dibujo. Cuanto más alto lo pongas, con más fuerza caerá.",
		"Hoe meer inkt je gebruikt, hoe zwaarder je tekening wordt. Hoe hoger je een voorwerp tekent, hoe harder het naar beneden valt!",
		"Jo mere blæk du bruger, desto tungere bliver din tegning. Jo højere du tegner, desto hårdere falder den!",
		"Ju mer bläck du använder, desto tyngre blir teckningen. Ju högre upp du ritar, desto hårdare faller den!"
	};
	
	/// <summary>
	/// Checkpoint hint shown in one language per index. It describes both saving progress and
	/// losing ink at the sign, so if checkpoint behaviour changes, all eight entries need rewording
	/// together.
	/// </summary>
	public static string[] hint_checkPoint = new string[] {
		"The sign ahead will save your progress but Mustacho will steal your ink!",
		"Ta progression sera sauvegardée au prochain signe mais Mustacho va voler toute ton encre\u00A0!",
		"Il segnale davanti salverà i tuoi progressi ma Mustacho ruberà il tuo inchiostro!",
		"Das Schild da vorne speichert deinen Spielfortschritt ab, aber Mustacho klaut dir \ndie Tinte!",
		"En la señal de delante se guardará tu progreso, pero Mustacho te robará la tinta.",
		"Het bord iets verderop slaat je voortgang op, maar Mustacho steelt je inkt!",
		"Skiltet foran dig gemmer hvor langt du er nået, men \nMustacho stjæler dit blæk!",
		"Skylten där framme sparar hur långt du har kommit, men monstret stjäl ditt bläck!"
	};
	
	/// <summary>
	/// Bridge hint that repeats the mouse controls with explicit line breaks. It names the left
	/// button for drawing and the right button for erasing; it does not mention the extra "Q" key
	/// that hint_aToDFraw lists.
	/// </summary>
	public static string[] hint_Bridge = new string[] {
		"If you can't jump across, \ndraw a bridge. \n'Left Mouse button' to draw \n'Right Mouse button' to erase",
		"Si tu ne peux pas traverser en sautant, dessine un pont. \nBouton gauche de la souris\u00A0pour dessiner. \nBouton droit de la souris\u00A0pour effacer.",
		"Se non puoi saltare, \ndisegna un ponte. \nCon il pulsante sinistro del mouse disegni. \nCon il pulsante destro del mouse cancelli.",
		"Wenn du nicht hinüberspringen kannst, \nzeichne dir eine Brücke. \nZeichnen: 'Linke Maustaste'\nLöschen: 'Rechte Maustaste'",
		"Si no puedes saltar al otro lado, dibuja un puente. \n\"Botón primario del ratón\" \npara dibujar. \n\"Botón secundario del ratón\" \npara borrar.",
		"Als je er niet overheen kunt springen, teken je een brug. \n'Linkermuisknop' om te tekenen \n'Rechtermuisknop' om te gummen",
		"Hvis du ikke kan hoppe over, \nså tegn en bro.\nVentre museknap for at tegne,\nHøjre museknap for at slette",
		"Om du inte kan hoppa över, \nrita en bro. \n\nVänster musknapp för att rita\nhöger musknapp för att sudda"
	};
	
	/// <summary>
	/// Hint for erasing every drawing at once by holding the erase input and shaking the marker.
	/// The many \n breaks are laid out per language, so an edit to one entry can leave it wrapping
	/// differently from the others.
	/// </summary>
	public static string[] hint_shake = new string[] {
		"You can erase all of your drawings \nat once by holding 'Right Mouse \nbutton' or \"Q\" \nand shaking the Marker. \n\nCan be usefull sometimes.",
		"Tu peux effacer tous tes dessins \nd'un coup en maintenant le \nbouton droit de la souris ou \"Q\" \nenfoncé et en secouant le marqueur. \nÇa peut parfois être utile.",
		"Puoi cancellare tutti i disegni \ntenendo premuto il pulsante \ndestro del mouse o \"Q\" e scuotendo \nil pennarello. \nA volte può essere utile.",
		"Du kannst alle deine Zeichnungen gleichzeitig löschen, indem du die\n'Rechte Maustaste' oder \"Q\" \ngedrückt hältst und den Marker \nschüttelst. \nDas kann zuweilen nützlich sein.",
		"Puedes borrar todos tus dibujos \na la vez manteniendo pulsado el\n\"botón secundario del ratón\" o \"Q\" \ny agitando el rotulador. \nA veces resulta muy útil.",
		"Je kunt al je tekeningen in \néén keer uitgummen door de\n'rechtermuisknop' of \"Q\" ingedrukt \nte houden en de Marker te schudden. \nDat is soms handig.",
		"Du kan slette alle dine tegninger \npå én gang: \nHold højre museknap eller \"Q\" nede\nog ryst musen. \nDet kan være meget brugbart!",
		"Du kan radera alla teckningar \npå samma gång genom att \nhålla ned höger musknapp eller \"Q\" \noch skaka på pennan. \n\nKan vara praktiskt ibland."
	};
	
	/// <summary>
	/// Enemy hint telling the player to drop something from high up. Some entries break lines with
	/// \n and others are a single line, so the shown shape depends on the language index.
	/// </summary>
	public static string[] hint_evilGobo = new string[] {
		"Up ahead is a bad guy.\nTake care of business by \ndropping something on him \nfrom up high.",
		"Un peu plus loin, il y a un méchant.Prends les choses en main en faisant tomber quelque chose sur lui.",
		"Più avanti c’è un ragazzo cattivo. \nRisolvi la situazione \nfacendog li cadere qualcosa \naddosso dall’alto.",
		"Dort vorne ist ein Bösewicht. Erledige ihn, indem du ihm etwas von weit oben auf den Kopf fallen lässt!",
		"Más adelante hay un malo. Tírale algo desde lo alto para deshacerte de él.",
		"Recht voor je staat een vijand. Schakel hem uit door iets op hem te laten vallen.",
		"Foran dig er en ond Gobo! \nSkaf ham af vejen ved at \ndroppe noget tungt på ham \nhøjt oppefra.",
		"Där borta är en Gobo.\n\nTa hand om honom genom\nat tsläppa något på honom \nhögt uppifrån."
	};
	
	/// <summary>
	/// Pause hint that names the Space key in each language's own wording. The key binding is not
	/// read here, so a change to the pause key needs all eight strings edited by hand.
	/// </summary>
	public static string[] hint_pause = new string[] {
		"Press 'Space' to step out of \nimagination and to draw outside \nof time.",
		"Appuie sur \"Espace\" pour sortir de l'imaginaire et pour \ndessiner hors du temps.",
		"Premi la barra spaziatrice per uscire dall'immaginazione \ne per disegnare fuori dal tempo.",
		"Drücke die 'Leertaste', um den \nFantasiemodus zu verlassen und \nim Standbildmodus zu zeichnen.",
		"Pulsa \"Espacio\" para salir \nde la imaginación y dibujar \nfuera de tiempo.",
		"Druk op de 'spatiebalk' om \nuit de fantasiewereld te stappen \nen iets te tekenen terwijl het \nspel wordt gepauzeerd.",
		"Tryk på mellemrumstasten for at hoppe ind og ud af fantasien \nog for tegne i pausetid.",
		"Tryck på mellanslag för att \nhoppa in och ut i fantasin och\nrita utan att tiden går."
	};
	
	/// <summary>
	/// Hint that drawing through an existing drawing merges the two into one. Like the other hint_
	/// arrays it is plain text, indexed by language only.
	/// </summary>
	public static string[] hint_combination = new string[] {
		"If you draw through another drawing, the two will join to become one big drawing.",
		"Si tu dessines sur un autre dessin, les deux s’associeront pour former un grand dessin.",
		"Se disegni sovrapponendoti a un altro disegno, i due oggetti diventeranno un unico grande disegno.",
		"Wenn du durch eine andere Zeichnung hindurch zeichnest, verschmelzen die zwei Zeichnungen zu einem grossen Bild.",
		"Si dibujas algo dentro de otro dibujo, los dos se unirán y formarán uno más grande.",
		"Als je door een andere tekening heen tekent, worden de twee tekeningen met elkaar verbonden, zodat het één grote tekening wordt.",
		"Hvis du tegner en tegning gennem en anden, vil de to blive til én stor tegning.",
		"Om du ritar genom en annan teckning bildar de båda en stor teckning."
	};
	
	/// <summary>
	/// Respawn hint that names the 'k' key. Each entry holds its own copy of the key name, so a
	/// change of binding means editing every entry separately.
	/// </summary>
	public static string[] hint_kill = new string[] {
		"Press 'k' to respawn at previous checkpoint. Very useful if you get caught in a corner.",
		"Press 'k' to respawn at previous checkpoint. Very useful if you get caught in a corner.",
		"Press 'k' to respawn at previous checkpoint. Very useful if you get caught in a corner.",
		"Press 'k' to respawn at previous checkpoint. Very useful if you get caught in a corner.",
		"Press 'k' to respawn at previous checkpoint. Very useful if you get caught in a corner.",
		"Press 'k' to respawn at previous checkpoint. Very useful if you get caught in a corner.",
		"Tryk på 'k' for at genstarte ved sidste checkpoint. Det kan være meget nyttigt hvis man sidder fast.",
		"Press 'k' to respawn at previous checkpoint. Very useful if you get caught in a corner."
	};
	
	/// <summary>
	/// Heading shown when a level is finished, one per language.
	/// </summary>
	public static string[] levelComplete = new string[] {
		"Level complete",
		"Niveau terminé",
		"Livello completato",
		"Level beendet",
		"Nivel completado",
		"Einde van het niveau",
		"Godt klaret!",
		"Klar med nivån"
	};
	
	/// <summary>
	/// Upper-case MENU label. It is kept apart from the mixed-case menu array below, so changing
	/// one leaves the other as it was.
	/// </summary>
	public static string[] toMenu = new string[] {
		"MENU",
		"MENU",
		"MENU",
		"MENÜ",
		"MENÚ",
		"MENU",
		"MENU",
		"MENY"
	};
	
	/// <summary>
	/// Mixed-case "Menu" label; see toMenu for the upper-case form.
	/// </summary>
	public static string[] menu = new string[] {
		"Menu",
		"Menu",
		"Menu",
		"Menü",
		"Menú",
		"Menu",
		"Menu",
		"Meny"
	};
	
	/// <summary>
	/// Upper-case label for starting play, one per language.
	/// </summary>
	public static string[] startGame = new string[] {
		"START GAME",
		"DÉMARRER LA PARTIE",
		"AVVIA GIOCO",
		"SPIEL BEGINNEN",
		"EMPEZAR A JUGAR ",
		"SPEL STARTEN",
		"START SPIL",
		"STARTA SPEL"
	};
	
	/// <summary>
	/// Upper-case label for the profiles entry.
	/// </summary>
	public static string[] profiles = new string[] {
		"PROFILES",
		"PROFILS",
		"PROFILI",
		"PROFILE",
		"PERFILES",
		"PROFIELEN",
		"PROFILER",
		"PROFILER"
	};
	
	/// <summary>
	/// Upper-case label for the extras entry. The Swedish entry at index 7 contains \n, so in that
	/// language the label takes two lines, which a fixed-height layout must allow for.
	/// </summary>
	public static string[] extras = new string[] {
		"EXTRAS",
		"BONUS",
		"EXTRA",
		"EXTRAS",
		"EXTRAS",
		"EXTRA’S",
		"BONUSTING",
		"BONUS-\nMATERIAL"
	};
	
	/// <summary>
	/// "Back" label, one per language.
	/// </summary>
	public static string[] back = new string[] {
		"Back",
		"Retour",
		"Indietro",
		"Zurück",
		"Atrás",
		"Terug",
		"Tilbage",
		"Tillbaka"
	};
	
	/// <summary>
	/// Names of the fifteen levels, read as levelNames[level, language]. GetLength(0) is 15 and
	/// GetLength(1) is 8. The three int arrays at the end also hold 15 entries, so one level index
	/// can address all four tables. Worked example: levelNames[2, 3] is "Rollender Stein", the
	/// German name in row 2. A row index of 15 or more throws IndexOutOfRangeException.
	/// </summary>
	public static string[,] levelNames = new string[,] {
		{ "Welcome home!", "Bienvenue !", "Bentornato a casa!", "Willkommen daheim!", "¡Bienvenido a casa!", "Welkom thuis!", "Hjem, kære hjem!", "Välkommen hem!" },
		{ "Oh no Gobos!", "Oh non, des Gobos !", "Oh no, Gobo!", "Oh nein, Gobos!", "¡Oh no, gobos!", "O nee, Gobo’s!", "Åh nej, Goboer!", "Åh nej, Gobos!" },
		{ "Rolling Stone", "Pierre qui roule...", "Pietra che rotola", "Rollender Stein", "A lo Rolling Stone", "À la Rolling Stone", "Rolling Stones", "Rolling Stones" },
		{ "Ole Ole Ole!", "Olé, Olé, Olé !", "Olé, Olé, Olé!", "Olé, olé, olé!", "¡Olé, olé y olé!", "Olé, Olé, Olé!", "Olé, Olé, Olé!", "Olé, olé, olé!" },
		{ "Obey your bizz", "Obéis à ta soif !", "Bizz ti da le ali", "Durstlöscher Bizz", "¡Tómate un Bizz!", "Neem je Bizz mee!", "Drik Bizz!", "Drick Bizz!" },
		{ "Rumble in the jungle", "\u0010\u0010Fête dans la jungle", "Lotta nella giungla", "Kampf im Dschungel", "La pelea del siglo", "Jungleavontuur", "Land i sigte!", "Djungelfeber" },
		{ "Ship Ahoy", "Ohé du bateau !", "Ehi, di bordo!", "Schiff ahoi!", "¡Barco a la vista!", "Schip ahoi!", "Ohøj Skipper", "Skepp ohoj!" },
		{ "Landlubbers!", "Moussaillon !", "Marinai di fiume", "Landratten!", "Marineros de río", "Landrotten!", "Landkrabber!", "Landkrabbor!" },
		{ "Thar she blows!", "Baleine en vue !", "Balena in vista!", "Wal in Sicht!", "¡Ballena a la vista!", "Walvis in zicht!", "Splitte mine bremsejl!", "Vind i seglen!"	},
		{ "Fire ye Cannons!", "Tir de canons !", "Arrgh! Fuoco!", "Feuer frei!", "¡Disparad cañones!", "Arrgh! Schieten!", "Fyr kanonerne!", "Till kanonerna!" },
		{ "We are the Robots", "Nous sommes les robots", "Noi siamo i Robot", "Wir sind die Roboter", "Somos los robots", "Wij zijn de robots", "We are the Robots", "Vi är robotar" },
		{ "The Sound of Lasers", "Le son des lasers", "Il suono dei laser", "Lasergeräusche", "Sonido de láseres", "Laserkabaal", "Laserlyde", "Laserdags" },
		{ "Green Goo Corp.", "Gelées toxiques SA", "Poltiglia Verde Spa", "Grüne Grütze & Co", "Pringue Verde S.A.", "Groene Klodders B.V.", "Grønt Slim A/S", "Grön gegga AB" },
		{ "Spinning Wheels", "Que la roue tourne", "Fai girare le ruote", "Lass die spinnen", "Ruedas de hilar", "Tandwielen!", "Maskineriet", "Fart på hjulen" },
		{ "Run Max!... Run!", "Cours Max !", "Corri Max! Corri!", "Los, Max! Lauf!", "¡Corre, Max! ¡Corre!", "Rennen, Max!", "Løb Max!... Løb!!!", "Spring Max ... spring!" }
	};
	
	/// <summary>
	/// World descriptions, read as worldDescriptions[world, language], with three rows.
	/// worldSubTitle and worldTitle also have three rows, so one world index fits all three tables.
	/// Example: worldDescriptions[1, 0] is the English text of the second world.
	/// </summary>
	public static string[,] worldDescriptions = new string[,] {
		{"Follow Mustacho through the drawn world of Max’s neighborhood. But be careful – Max has a vivid imagination and the suburbs are not all that peaceful in his mind.",
		"Suis Mustacho dans le monde dessiné du quartier de Max. Mais sois prudent : Max a beaucoup d’imagination et les environs ne sont pas du tout tranquilles dans sa tête.",
		"Segui Mustacho nel quartiere di Max nel suo mondo di disegni. Ma fai attenzione, Max ha una fervida immaginazione e i sobborghi della sua mente non sono un posto così tranquillo!",
		"Verfolge Mustacho durch die von Max gezeichnete Welt! Aber Vorsicht! Max hat eine lebhafte Fantasie und in seiner Vorstellung ist der nette Vorort nicht ganz so friedlich.",
		"Persigue Mustacho por el barrio del mundo de los dibujos de Max. Pero ten cuidado, Max tiene una imaginación muy despierta y en su mente, su vecindario no resulta tan tranquilo.",
		"Achtervolg Mustacho door de getekende versie van de stad waar Max woont. Maar pas op! Max heeft veel fantasie en de stad is in zijn verbeelding behoorlijk gevaarlijk.",
		"Følg Mustacho gennem den tegnede version af Max' kvarter. Men pas på - Max har en livlig fantasi og i hans verden er forstæder slet ikke så fredelige.",
		"Följ efter monstret genom den tecknade versionen av Max kvarter. Men var försiktig – Max har livlig fantasi och i hans värld är förorten inte så fridfull." },
		{"Arrgh Captain! Mustacho has jumped to a new pile of drawings. Help Max chase him facing spewing vulcanos, skulls and bones, and the ever so evil gobo pirates.",
		"Ah Capitaine ! Mustacho a sauté sur une nouvelle pile de dessins. Aide Max à le poursuivre face aux volcans en éruption, aux crânes et os, et aux pirates gobos toujours aussi maléfiques.",
		"Arrgh Capitano! Mustacho è saltato su una pila di disegni nuova. Aiuta Max ad affrontare vulcani in eruzione, teschi, ossa, e i cattivissimi pirati Gobo. ",
		"Mist, Käpt’n! Mustacho ist auf einen neuen Stapel Zeichnungen gesprungen. Hilf Max, das Monster an Feuer speienden Vulkanen, Totenschädeln, Gerippen und an diesen boshaften Gobo-Piraten vorbei zu verfolgen.",
		"¡Arrgh, capitán! Mustacho ha saltado a un otro montón de dibujos. Ayuda a Max a perseguirlo a través de volcanes en erupción, enfrentándose a calaveras y huesos, y a los malísimos piratas gobo.",
		"Kapitein! Mustacho is naar een nieuwe stapel tekeningen gesprongen. Help Max om het \nmonster te achtervolgen langs lavaspuwende vulkanen, schedels en botten en de boosaardige Gobo-piraten.",
		"Splitte mine bremsejl! Mustacho er hoppet ind i en ny stak tegninger. Hjælp Max med at følge efter det over ildspydende vulkaner, skelletter og onde onde Gobo-pirater!",
		"Aj aj kapten! Monstret har hoppat till en ny hög med teckningar. Hjälp Max i jakten bland lavasprutande vulkaner, skelett och de elaka, elaka Gobo-piraterna."},
		{"Closer to Mustacho than ever, Max must run faster to avoid the mechanical death traps, lethal lasers and green toxic goo of the Robot Factory.",
		"Plus proche du Mustacho que jamais, Max doit courir plus vite pour éviter les pièges mortels mécaniques, les lasers mortels et la matière toxique verte de l’usine des robots.",
		"Più vicino che mai Mustacho, Max deve correre più velocemente per evitare le mortali trappole meccaniche, i laser letali e la poltiglia verde tossica della Fabbrica dei Robot.",
		"Max ist Mustacho so nahe, aber er muss schneller rennen, um den tödlichen Mechanikfallen, Lasern und der giftigen grünen Grütze der Roboter-Fabrik zu entkommen.",
		"Más cerca que nunca Mustacho, Max debe correr más rápido para esquivar las trampas mecánicas, los láseres letales y las sustancias tóxicas de color verde de la fábrica de los robots.",
		"Nu Max Mustacho dicht op de hielen zit, moet hij harder rennen om de levensgevaarlijke mechanische vallen, dodelijke laserstralen en giftige groene klodders van de robotfabriek te ontwijken.",
		"Tættere på monsteret end nogensinde! Men Max må løbe hurtigere for at undgå de mekaniske fælder, dødelige lasere og giftigt grønne slim på Robot fabrikken.",
		"Max är närmare monstret än någonsin och måste springa fortare för att undvika farliga fällor, dödliga laserstrålar och grön giftig gegga på robotfabriken."}
	};
	
	/// <summary>
	/// "Progress" label, one per language.
	/// </summary>
	public static string[] progress = new string[] {
		"Progress",
		"Progression",
		"Progressi",
		"Fortschritt",
		"Progreso",
		"Voortgang",
		"Gennemført",
		"Status"
	};
	
	/// <summary>
	/// Singular "Level" label; levels further down holds the plural form.
	/// </summary>
	public static string[] level = new string[] {
		"Level",
		"Niveau",
		"Livello",
		"Level",
		"Nivel",
		"Niveau",
		"Level",
		"Nivå"
	};
	
	/// <summary>
	/// "Story" label, one per language.
	/// </summary>
	public static string[] story = new string[] {
		"Story",
		"Histoire",
		"Storia",
		"Geschichte",
		"Historia",
		"Verhaal",
		"Historie",
		"Berättelse"
	};
	
	/// <summary>
	/// Label for the credits entry.
	/// </summary>
	public static string[] credits = new string[] {
		"Credits",
		"Générique",
		"Riconoscimenti",
		"Punkte",
		"Créditos",
		"Credits",
		"Credits",
		"Medverkande"
	};
	
	/// <summary>
	/// Unlock text with the count 150 written into every translation. The number is not taken from
	/// any variable. If the unlock threshold changes, all eight strings must change with it. For
	/// scale, pickUpsOnLevels sums to 765, so 150 is well under the full total.
	/// </summary>
	public static string[] locked_collect_150_pickups = new string[] {
		"Locked: Collect 150 pickups",
		"Verrouillé : ramasse 150 objets",
		"Bloccato: Raccogli 150 oggetti",
		"Gesperrt: Sammle 150 Gegenstände",
		"Bloqueado: recoge 150 bonos",
		"Vergrendeld: raap 150 dingen op",
		"Låst: Saml 150 pickups",
		"Låst: Samla 150 föremål"
	};
	
	/// <summary>
	/// Same pattern as the 150 text, with the count 400 written into each string; 400 is also below
	/// the 765 that pickUpsOnLevels sums to.
	/// </summary>
	public static string[] locked_collect_400_pickups = new string[] {
		"Locked: Collect 400 pickups",
		"Verrouillé : ramasse 400 objets",
		"Bloccato: Raccogli 400 oggetti",
		"Gesperrt: Sammle 400 Gegenstände",
		"Bloqueado: recoge 400 bonos",
		"Vergrendeld: raap 400 dingen op",
		"Låst: Saml 400 pickups",
		"Låst: Samla 400 föremål"
	};
	
	/// <summary>
	/// Lock text for the all-levels condition. It carries no number and needs no substitution.
	/// </summary>
	public static string[] locked_complete_all_levels = new string[] {
		"Locked: Complete all levels",
		"Verrouillé : termine tous les niveaux",
		"Bloccato: Completa tutti i livelli",
		"Gesperrt: Beende alle Level",
		"Bloqueado: completa todos los niveles",
		"Vergrendeld: voltooi alle niveaus",
		"Låst: Gennemfør alle levels",
		"Låst: Klara alla nivåer"
	};
	
	/// <summary>
	/// Lock text for full completion. The "100" is literal text in each language, not a computed
	/// percentage.
	/// </summary>
	public static string[] locked_complete_all_of_game = new string[] {
		"Locked: Complete 100% of the game",
		"Verrouillé : termine 100 % du jeu ",
		"Bloccato: Completa il 100% del gioco",
		"Gesperrt: Spiele 100 % des Spiels durch",
		"Bloqueado: completa el 100% del juego",
		"Vergrendeld: voltooi 100% van het spel",
		"Låst: Gennemfør alle levels",
		"Låst: Klara 100 % av spelet"
	}; 

    /// <summary>
    /// Minute suffix. It is the same "m" in every language, but it is still kept per index so a
    /// formatter can use one language index for all three unit tables. Example: "2" +
    /// shortForMin[0] + " 5" + shortForSec[0] gives "2m 5s".
    /// </summary>
    public static string[] shortForMin = new string[] {
        "m",
        "m",
        "m",
        "m",
        "m",
		"m",
		"m",
		"m"
    };

    /// <summary>
    /// Second suffix, used beside shortForMin and shortForHours with the same language index.
    /// </summary>
    public static string[] shortForSec = new string[] {
        "s",
        "s",
        "s",
        "s",
        "s",
		"s",
		"s",
		"s"
    };

    /// <summary>
    /// Hour suffix. Unlike the minute and second suffixes, its entries differ by language: index 5
    /// is "u" and index 6 is "t". A caller must look it up by language index rather than
    /// hard-coding "h".
    /// </summary>
    public static string[] shortForHours = new string[] {
        "h",
        "h",
        "h",
        "s",
        "h",
		"u",
		"t",
		"h"
    };
	
	/// <summary>
	/// Prompt for choosing a save slot, one per language.
	/// </summary>
	public static string[] chooseSaveSlot = new string[] {
		"Choose a save slot",
		"Choisir un emplacement de sauvegarde",
		"Scegli uno slot di salvataggio",
		"Speicherstand wählen",
		"Selecciona una ranura para guardar",
		"Kies een slot om het spel op te slaan",
		"Vælg et sted til gemte spil",
		"Välj en sparplats"
	};
	
	/// <summary>
	/// Each entry starts with "%" and holds no number; the caller puts the value in front. Example:
	/// 42 + percentComplete[0] gives "42% complete", and the French index 1 gives "42% terminé".
	/// </summary>
	public static string[] percentComplete = new string[] {
		"% complete",
		"% terminé",
		"% completato",
		"% beendet",
		"% completo",
		"% voltooid",
		"% gennemført",
		"% klart"
	};
	
	/// <summary>
	/// Short world names, read as worldSubTitle[world, language] with three rows. Example:
	/// worldTitle[1, 0] + " " + worldSubTitle[1, 0] gives "World 2: Shiver Me Timbers".
	/// </summary>
	public static string[,] worldSubTitle = new string[,] {
		{ "Sweet Home", "Mon doux foyer", "Casa dolce casa", "Trautes Heim...", "Dulce hogar", "Oost west thuis best", "Hjem, kære hjem!", "Hem, ljuva hem" },
		{ "Shiver Me Timbers", "Fais-moi frissonner", "Corpo di mille balene!", "Bei meinem Holzbein", "¡Rayos y truenos!", "Piratenavontuur", "Ohøj Skipper!", "På de sju haven" },
		{ "Robot Factory", "Usine des robots", "Fabbrica dei Robot", "Roboter-Fabrik", "Fábrica de robots", "Robotfabriek", "Robot-fabrikken", "Robotfabriken" }
	};
	
	/// <summary>
	/// Upper-case delete question ending in a question mark, meant to be paired with the yes and no
	/// arrays in the same language.
	/// </summary>
	public static string[] delete = new string[] {
		"DELETE?",
		"SUPPRIMER ?",
		"CANCELLARE?",
		"LÖSCHEN?",
		"¿BORRAR?",
		"VERWIJDEREN?",
		"SLET?",
		"TA BORT?"
	};
	
	/// <summary>
	/// Upper-case "yes" answer. Index 2 (Italian) and index 4 (Spanish) share the same text, so the
	/// string alone cannot tell the language.
	/// </summary>
	public static string[] yes = new string[] { 
		"YES",
		"OUI",
		"SI",
		"JA",
		"SI",
		"JA",
		"JA",
		"JA"
	};
	
	/// <summary>
	/// Upper-case "no" answer; several languages share "NO", so the string alone does not identify
	/// the language.
	/// </summary>
	public static string[] no = new string[] {
		"NO",
		"NON",
		"NO",
		"NEIN",
		"NO",
		"NEE",
		"NEJ",
		"NEJ"
	};
	
	/// <summary>
	/// "Empty" label. The Danish entry at index 6 is upper case while the others are mixed case, so
	/// displays look different by language.
	/// </summary>
	public static string[] empty = new string[] {
		"Empty",
		"Vide",
		"Vuoto",
		"Leer",
		"Vacío",
		"Leeg",
		"TOM",
		"Tom"
	};
	
	/// <summary>
	/// Plural "Levels" label; the singular form is in level.
	/// </summary>
	public static string[] levels = new string[] {
		"Levels",
		"Niveaux",
		"Livelli",
		"Level",
		"Niveles",
		"Levels",
		"Levels",
		"Nivåer"
	};
	
	/// <summary>
	/// Label for the playground mode; the unlock message for it is playgroundUnlocked.
	/// </summary>
	public static string[] playground = new string[] {
		"Playground",
		"Cour de récréation",
		"Parco giochi",
		"Spielplatz",
		"Zona de recreo",
		"Speelzone",
		"Legeplads",
		"Lekplats"
	};
	
	/// <summary>
	/// Mode label ending in a colon (the Swedish one too), made for a value to follow. Example:
	/// superMax[0] + " " + on[0] gives "Super Max: On".
	/// </summary>
	public static string[] superMax = new string[] {
		"Super Max:",
		"Super Max :",
		"Super Max:",
		"Super Max:",
		"Súper Max:",
		"Super Max:",
		"Supermax:",
		"Super-Max:"
	};
	
	/// <summary>
	/// "On" state word, shown after a mode label such as superMax, fullMarker or speedMode. It must
	/// use the same language index as the label.
	/// </summary>
	public static string[] on = new string[] {
		"On",
		"Allumé",
		"On",
		"Ein",
		"Activado",
		"Aan",
		"Til",
		"På"
	};
	
	/// <summary>
	/// "Off" state word, the counterpart of on, looked up with the same language index.
	/// </summary>
	public static string[] off = new string[] { 
		"Off",
		"Éteint",
		"Off",
		"Aus",
		"Desactivado",
		"Uit",
		"Fra",
		"Av"
	};
	
	/// <summary>
	/// Short "locked" text. The locked_ arrays hold the longer forms that also state the unlock
	/// condition.
	/// </summary>
	public static string[] locked = new string[] {
		"Locked!",
		"Verrouillé\u00A0!",
		"Bloccato!",
		"Gesperrt!",
		"¡Bloqueado!",
		"Vergrendeld!",
		"Låst",
		"Låst!"
	};
	
	/// <summary>
	/// Label for continuing play, one per language.
	/// </summary>
	public static string[] continueTxt = new string[] {
		"Continue",
		"Continuer",
		"Continua",
		"Weiterspielen",
		"Continuar",
		"Verder",
		"Forsæt",
		"Fortsätt"
	};
	
	/// <summary>
	/// Label for trying again, one per language.
	/// </summary>
	public static string[] retry = new string[] {
		"Retry",
		"Nouvel essai",
		"Riprova",
		"Erneut versuchen",
		"Intentarlo de nuevo",
		"Opnieuw",
		"Forsøg Igen",
		"Försök igen"
	};
	
	public static string[] newBestTime = new string[] {
		"New personal record!",
		"Nouveau record personnel\u00A0!",
		"Nuovo record personale!",
		"Neuer persönlicher Rekord!",
		"¡Nuevo récord personal!",
		"Nieuw persoonlijk record!",
		"Ny personlig rekord!",
		"Nytt personligt rekord!"
	};
	
	/// <summary>
	/// Message shown when a world becomes available.
	/// </summary>
	public static string[] newWorldUnlocked = new string[] {
		"New world unlocked!",
		"Nouveau monde débloqué !",
		"Nuovo mondo sbloccato!",
		"Eine neue Welt wurde freigeschaltet!",
		"¡Nuevo mundo desbloqueado!",
		"Nieuwe wereld vrijgespeeld!",
		"Ny verden låst op!",
		"Ny värld upplåst!"
	};
	
	/// <summary>
	/// Short unlock banner for the Super Max mode; the longer explanation is
	/// congratulationsSuperMaxUnlocked.
	/// </summary>
	public static string[] superMaxUnlocked = new string[] {
		"Super Max unlocked!",
		"Super Max débloqué !",
		"Super Max sbloccato!",
		"Super Max wurde freigeschaltet!",
		"¡Súper Max desbloqueado!",
		"Super Max vrijgespeeld!",
		"Supermax låst op!",
		"Super-Max upplåst!"
	};
	
	/// <summary>
	/// Long unlock message for the Super Max mode. It names the extras menu in each language's own
	/// word for it, which should stay in step with the extras array if that label changes.
	/// </summary>
	public static string[] congratulationsSuperMaxUnlocked = new string[] {
		"Congratulations! You have unlocked the game mode Super Max. Find it in the menu under Extras.",
		"Félicitations\u00A0! Tu as débloqué le mode Super Max . Tu le trouveras dans le menu Bonus\u00A0.",
		"Complimenti! Hai sbloccato la modalità di gioco Super Max. Cercala nel menu sotto Extra.",
		"Herzlichen Glückwunsch! Du hast gerade den Spielmodus Super Max freigeschaltet. Du findest ihn im Menü unter Extras.",
		"¡Enhorabuena! Has desbloqueado el modo de juego Súper Max. Lo encontrarás en el menú, en la sección Extras.",
		"Gefeliciteerd! Je hebt het speltype Super Max vrijgespeeld. Dit kun je vinden in het menu onder Extra’s.",
		"Tillykke! Du har låst \"Super Max\" op. Find det i menuen under \"Bonusting\".",
		"Grattis! Du har låst upp spelläget Super-Max. Det finns i menyn under Bonusmaterial."
	};
	
	/// <summary>
	/// Short unlock banner for the Full Marker mode.
	/// </summary>
	public static string[] fullMarkerUnlocked = new string[] {
		"Full Marker unlocked!",
		"Marqueur plein débloqué !",
		"Pennarello pieno sbloccato!",
		"Voller Marker wurde freigeschaltet!",
		"¡Rotulador lleno desbloqueado!",
		"Volle marker vrijgespeeld!",
		"Fuld tus låst op",
		"Full penna upplåst!"
	};
	
	/// <summary>
	/// Mode label for Full Marker, meant to be followed by on or off. The initializer ends with a
	/// trailing comma, which C# allows; the array still has eight entries.
	/// </summary>
	public static string[] fullMarker = new string[] {
		"Full Marker:",
		"Marqueur plein :",
		"Pennarello pieno:",
		"Voller Marker:",
		"Rotulador lleno:",
		"Volle marker:",
		"Fuld tus",
		"Full penna:",
	};
	
	/// <summary>
	/// Long unlock message for the Full Marker mode. It names the mode in each language, so it must
	/// match the wording in fullMarker.
	/// </summary>
	public static string[] congratulationsFullMarkerUnlocked = new string[] {
		"Congratulations! You have unlocked the game mode Full Marker. Find it in the menu under Extras.",
		"Félicitations\u00A0! Tu as débloqué le mode Marqueur plein\u00A0. Tu le trouveras dans le menu Bonus\u00A0.",
		"Complimenti! Hai sbloccato la modalità di gioco Pennarello pieno. Cercala nel menu sotto Extra.",
		"Herzlichen Glückwunsch! Du hast gerade den Spielmodus Voller Marker freigeschaltet. Du findest ihn im Menü unter Extras.",
		"¡Enhorabuena! Has desbloqueado el modo de juego Rotulador lleno. Lo encontrarás en el menú, en la sección Extras.",
		"Gefeliciteerd! Je hebt het speltype Volle marker vrijgespeeld. Dit kun je vinden in het menu onder Extra’s.",
		"Tillykke! Du har fået låst \"Fuld tus\" op. Find det i menuen under \"Bonusting\".",
		"Grattis! Du har låst upp spelläget Full penna. Det finns i menyn under Bonusmaterial."
	};
	
	/// <summary>
	/// Short unlock banner for the playground.
	/// </summary>
	public static string[] playgroundUnlocked = new string[] {
		"Playground unlocked!",
		"Cour de récréation débloquée !",
		"Parco giochi sbloccato!",
		"Spielplatz wurde freigeschaltet!",
		"¡Zona de recreo desbloqueada!",
		"Speelzone vrijgespeeld!",
		"Legeplads låst op!",
		"Lekplats upplåst!"
	};
	
	/// <summary>
	/// Long unlock message for the playground; its mode name should match the playground array.
	/// </summary>
	public static string[] congratulationsPlaygroundUnlocked = new string[] {
		"Congratulations! You have unlocked the Playground. Find it in the menu under Extras.",
		"Félicitations\u00A0! Tu as débloqué le mode\u00A0Cour de récréation . Tu le trouveras dans le menu Bonus .",
		"Complimenti! Hai sbloccato il Parco giochi. Cercalo nel menu sotto Extra.",
		"Herzlichen Glückwunsch! Du hast gerade den Spielmodus Spielplatz freigeschaltet. Du findest ihn im Menü unter Extras.",
		"¡Enhorabuena! Has desbloqueado la Zona de recreo. La encontrarás en el menú, en la sección bajo Extras.",
		"Gefeliciteerd! Je hebt de Speelzone vrijgespeeld. Dit kun je vinden in het menu onder Extra’s.",
		"Tillykke! Du har fået låst \"Legepladsen\" op. Find den i menuen under \"Bonusting\".",
		"Grattis! Du har låst upp spelläget Lekplats. Den finns i menyn under Bonusmaterial."
	};
	
	/// <summary>
	/// Short unlock banner for the soundtrack reward.
	/// </summary>
	public static string[] soundtrackUnlocked = new string[] {
		"Soundtrack unlocked!",
		"Musique débloquée !",
		"Colonna sonora sbloccata!",
		"Soundtrack wurde freigeschaltet!",
		"¡Banda sonora desbloqueada!",
		"Soundtrack vrijgespeeld!",
		"Soundtrack låst op!",
		"Originalmusik upplåst!"
	};
	
	/// <summary>
	/// First half of the soundtrack message. Each entry ends at the point where a code goes. The
	/// caller builds congratulationsSoundtrackUnlockedBeforeCode[i] + code +
	/// congratulationsSoundtrackUnlockedAfterCode[i], using the same language index i for both
	/// halves.
	/// </summary>
	public static string[] congratulationsSoundtrackUnlockedBeforeCode = new string[] {
		"Congratulations! \nYou have completed Max & the Magic Marker. As a prize you win the original Max & the Magic Marker soundtrack by Soundloom. To claim you prize, go to prizes.example and click CLAIM PRIZE and enter this code: ",
		"Félicitations\u00A0! \nTu as terminé le jeu Max & the Magic Marker. En récompense, tu as gagné la musique original de Max & the Magic Marker de Soundloom. Pour recevoir ta récompense, rends-toi sur le site prizes.example, clique sur CLAIM PRIZE puis saisis le code suivant : ",
		"Complimenti! \nHai completato Max & the Magic Marker. Hai vinto in questo modo la colonna sonora di Max & the Magic Marker di Soundloom. Per richiedere il tuo premio vai sul sito prizes.example e fai clic su CLAIM PRIZE, quindi inserisci questo codice: ",
		"Herzlichen Glückwunsch! \nDu hast Max & The Magic Marker durchgespielt. Damit hast du den Original-Soundtrack von Max & The Magic Marker von Soundloom gewonnen. Um den Preis abzuholen, gehst du auf prizes.example, klickst auf CLAIM PRIZE (Preis abholen) und gibst diesen Code ein: ",
		"¡Enhorabuena! \nHas completado Max & the Magic Marker, y por ello, un premio: la banda sonora original de Max & the Magic Marker de Soundloom. Para obtenerlo, entra en prizes.example, haz clic en CLAIM PRIZE e introduce este código: ",
		"Gefeliciteerd! \nJe hebt Max & the Magic Marker uitgespeeld. Je beloning is de originele Max & the Magic Marker-soundtrack van Soundloom. Om je beloning op te eisen, ga je naar prizes.example, klik je op CLAIM PRIZE (prijs opeisen) en voer je deze code in: ",
		"Tillykke! Du har gennemført Max & the Magic Marker. Som præmie vinder du det originale Max & the Magic Marker soundtrack af Soundloom. For at få din præmie, gå ind på prizes.example og klik på \"CLAIM PRIZE\" og indtast denne kode:",
		"Grattis! \nDu har klarat Max & the Magic Marker. Priset du vinner är originalmusiken till Max & the Magic Marker av Soundloom. Hämta priset genom att gå till prizes.example, klicka på \"CLAIM PRIZE\" (hämta pris) och ange den här koden:"
	};
	
	/// <summary>
	/// Second half of the soundtrack message. Each entry starts with \n, so the text after the code
	/// begins on a new line. Example in English: "...enter this code: " + code + "\nWrite the code
	/// down NOW...".
	/// </summary>
	public static string[] congratulationsSoundtrackUnlockedAfterCode = new string[] { 
		"\nWrite the code down NOW, as you won’t be able to see it from the menu. \n\nThank you for playing the game! \n\nWith love,\nInkpot Games",
		"\nNote bien le code maintenant car tu ne pourras pas y accéder depuis le menu. \n\nMerci d'avoir joué\u00A0! \n\nAmicalement, \nInkpot Games \n\nLe site est disponible en anglais seulement.",
		"\nPrendi nota del codice ORA poiché non potrai vederlo dal menu. \n\nGrazie per aver giocato!\n\nCon affetto,\nInkpot Games\n\nIl sito web è solo in inglese. ",
		"\nSchreibe dir den Code JETZT auf, da du ihn vom Menü aus nicht sehen kannst. \n\nDanke, dass du dieses Spiel gespielt hast!\n\nViele Grüsse,\nInkpot Games\n\nDie Website ist bisher nur auf Englisch.",
		"\nToma nota del código AHORA, puesto que luego no se verá en el menú. \n\n¡Gracias por jugar!\n\nCon cariño,\nInkpot Games\n\nEl sitio web sólo está en inglés.",
		"\nSchrijf de code NU op want je kunt de code niet in het menu bekijken. \n\nBedankt voor het spelen!\n\nGroetjes,\nInkpot Games\n\nDe website is uitsluitend in het Engels.",
		"\nSkriv koden ned NU, da du ikke vil kunne se den fra menuen. \n\nTak fordi du spillede spillet! Kærlig hilsen\nInkpot Games\n\nHjemmesiden er kun på engelsk.",
		"\nSkriv ned koden NU, du kan inte se den i menyn senare. \n\nTack för att du har spelat spelet! \n\nVänliga hälsningar,\nInkpot Games, \n\nWebbplatsen finns bara på engelska."
	};
	
	/// <summary>
	/// World number labels ending in a colon, read as worldTitle[world, language] with three rows
	/// to match worldSubTitle and worldDescriptions.
	/// </summary>
	public static string[,] worldTitle = new string[,] {
		{ "World 1:", "Monde 1:", "Mondo 1:", "Welt 1:", "Mundo 1:", "Wereld 1:", "Verden 1:", "Värld 1:" },
		{ "World 2:", "Monde 2:", "Mondo 2:", "Welt 2:", "Mundo 2:", "Wereld 2:", "Verden 2:", "Värld 2:" },
		{ "World 3:", "Monde 3:", "Mondo 3:", "Welt 3:", "Mundo 3:", "Wereld 3:", "Verden 3:", "Värld 3:" }
	};
	
	/// <summary>
	/// Push and pull hint that names the Shift key by each language's own key label; these labels
	/// differ between keyboards, so each entry carries its own.
	/// </summary>
	public static string[] hint_pushAndPull = new string[] {
		"You can push and pull by pressing 'Shift'.",
		"Tu peux pousser ou tirer en appuyant sur \"Maj\".",
		"Puoi spingere e tirare premendo 'MAIUSC'.",
		"Indem du die 'Umschalttaste'-Taste gedrückt hältst, kannst du drücken und ziehen.",
		"Para empujar y tirar, pulsa \"Mayús\".",
		"Je trekt en duwt door op 'Shift' te drukken.",
		"Du kan skubbe og trække i ting ved at holde \"Shift\" nede.",
		"Du kan trycka och dra genom att trycka på Skift-tangenten."
	};
	
	/// <summary>
	/// Boss hint that repeats its advice twice. The \n breaks differ per language, so the layout
	/// differs too.
	/// </summary>
	public static string[] hint_defeatMonster = new string[] {
		"Psst! Max! \nYou must hit him heavy and high! Heavy and high!",
		"Hé ! Max ! \nTu dois frapper fort et  de haut ! \nFort et de haut !",
		"Psst! Max! \nDevi colpirlo forte in alto! \nForte e in alto!",
		"Psst! Max! \nDu musst ihn schwer und von weit oben treffen! \nSchwer und von weit oben!",
		"¡Eh, Max! \n¡Debes golpearlo fuerte por arriba! \n¡Fuerte y por arriba!",
		"Pst! Max! \nJe moet hem hoog en hard raken! \nHoog en hard!",
		"Psst! Max!\nDu skal ramme ham hårdt og tungt! \nHårdt og tungt!",
		"Psst! Max! \nDu måste träffa honom tungt och högt! Tungt och högt!"
	};
	
	/// <summary>
	/// Upper-case pause heading. Index 1 (French) and index 6 (Danish) both read "PAUSE".
	/// </summary>
	public static string[] paused = new string[] {
		"PAUSED",
		"PAUSE",
		"IN PAUSA",
		"ANGEHALTEN",
		"PAUSA",
		"GEPAUZEERD",
		"PAUSE",
		"PAUSAT"
	};

	/// <summary>
	/// Label for leaving pause and going on; it is a separate array from continueTxt, so the two
	/// can differ.
	/// </summary>
	public static string[] resume = new string[] {
        "Resume",
        "Reprendre",
        "Riprendi",
        "Weiterspielen",
        "Reanudar",
        "Verder spelen",
		"Spil videre",
		"Återuppta"
    };
	
	/// <summary>
	/// Upper-case quit label. Indexes 0 to 5 share the same English text, and only indexes 6 and 7
	/// differ.
	/// </summary>
	public static string[] quit = new string[] {
        "QUIT",
        "QUIT",
        "QUIT",
        "QUIT",
        "QUIT",
        "QUIT",
		"LUK",
		"AVSLUTA"
    };
	
	/// <summary>
	/// Loading text. Each entry ends in an ellipsis written as three dots; the German entry puts a
	/// space before the dots.
	/// </summary>
	public static string[] loading = new string[] {
        "Loading...",
        "Chargement en cours...",
        "Caricamento...",
        "Wird geladen ...",
        "Cargando...",
        "Bezig met laden...",
        "Loader...",
        "Laddar..."
    };
	
	/// <summary>
	/// Message that achievements are not saved. It is only text: nothing here checks for cheating
	/// or stops saving.
	/// </summary>
	public static string[] achievementsNotSavedWhileCheating = new string[] {
        "Cheater! Your achievements will not be saved...",
        "Tricheur\u00A0! Tes prouesses ne seront pas sauvegardées...",
		"Hai imbrogliato! I tuoi progressi non saranno salvati...",
        "Schummler! Deine Leistungen werden nicht gespeichert ...",
        "¡Tramposo! Tus logros no se guardarán…",
        "Valsspeler! Je prestaties worden niet opgeslagen...",
        "Snydepels! Dine resultater bliver ikke gemt...",
        "Fuskis! Dina framsteg sparas inte..."
    };
	
	/// <summary>
	/// Label ending in a colon, made for a code value to follow in the same language.
	/// </summary>
	public static string[] musicCode = new string[] {
		"Music code:",
        "Code musique\u00A0:",
		"Codice musica:",
        "Musik-Code:",
        "Código de música:",
        "Muziekcode:",
        "Musik kode:",
        "Musikkod:"
	};
	
	/// <summary>
	/// Label for a best time, ending in a colon. A formatter can follow it with a time built from
	/// shortForHours, shortForMin and shortForSec using the same language index.
	/// </summary>
	public static string[] best = new string[] {
		"Best:",
        "Meilleur temps\u00A0:",
		"Miglior tempo:",
        "Bestzeit:",
        "Mejor:",
        "Record:",
        "Bedste:",
        "Bäst:"
	};
	
	/// <summary>
	/// Long unlock message for the mode named in speedMode. The mode name in each entry should
	/// match the speedMode label for that language.
	/// </summary>
	public static string[] congratulationsSpeedModeUnlocked = new string[] {
		"Congratulations! You have unlocked the game mode Double Espresso. Find it in the menu under Extras.",
		"Félicitations\u00A0! Tu as déverrouillé le mode de jeu Double Espresso\u00A0. Tu le trouveras dans le menu\u00A0Bonus\u00A0.",
		"Congratulazioni! Hai sbloccato la modalità di gioco Espresso doppio. La troverai nel menu sotto Extras.",
		"Herzlichen Glückwunsch! Du hast gerade den Spielmodus Doppelter Espresso freigeschaltet. Du findest ihn im Menü unter Extras.",
		"¡Enhorabuena! Has desbloqueado el modo de juego Expreso doble. Lo encontrarás en el menú, en la sección Extras.",
		"Gefeliciteerd! Je hebt de spelmodus Dubbele espresso vrijgespeeld. Deze is te vinden in het menu Extra's.",
		"Tillykke! Du har låst \"Dobbelt Espresso\" op. Find det i menuen under Bonusting.",
		"Grattis! Du har låst upp spelläget Dubbel espresso. Det finns i menyn under Bonusmaterial."
	};
	
	/// <summary>
	/// Mode label ending in a colon, meant to be followed by on or off with the same language
	/// index.
	/// </summary>
	public static string[] speedMode = new string[] {
		"Double Espresso:",
		"Double Espresso:",
		"Espresso doppio:",
		"Doppelter Espresso:",
		"Expreso doble:",
		"Dubbele Espresso:",
		"Dobbelt Espresso:",
		"Dubbel espresso:"
	};
	
	/// <summary>
	/// Lock text with a fixed count of five, written as the digit 5 in most languages and as a word
	/// in the German and Danish entries. A change to the threshold needs every entry changed.
	/// </summary>
	public static string[] locked_beat_five_speedruns = new string[] {
		"Locked: Beat 5 speed records",
		"Verrouillé\u00A0: bats 5 records de vitesse",
		"Bloccato: batti 5 record di velocità",
		"Gesperrt: Schlage fünf Geschwindigkeitsrekorde",
		"Bloqueado: bate 5 récords de velocidad",
		"Vergrendeld: breek 5 snelheidsrecords",
		"Låst: Slå fem \"bedste tider\"",
		"Låst: Slå 5 hastighetsrekord"
	};
	
	/// <summary>
	/// Lock text for collecting all pickups. For scale, pickUpsOnLevels sums to 765.
	/// </summary>
	public static string[] locked_get_all_pickups = new string[] {
		"Locked: Get all pickups",
		"Verrouillé\u00A0: ramasse tous les objets",
		"Bloccato: raccogli tutti gli oggetti",
		"Gesperrt: Sammle alle Gegenstände",
		"Bloqueado: recoge todos los objetos",
		"Vergrendeld: verzamel alle pickups",
		"Låst: Saml alle pickups",
		"Låst: Samla alla föremål"
	};
	
	/// <summary>
	/// Lock text with the literal token &lt;NUMBER&gt;, present once in every entry. Nothing here
	/// fills it in. Example: locked_get_NUMBER_pickups[0].Replace("&lt;NUMBER&gt;", "300") gives
	/// "Locked: Get 300 pickups".
	/// </summary>
	public static string[] locked_get_NUMBER_pickups = new string[] {
		"Locked: Get <NUMBER> pickups",
		"Verrouillé\u00A0: ramasse <NUMBER> objets",
        "Bloccato: raccogli <NUMBER> oggetti",
		"Gesperrt: Sammle <NUMBER> Gegenstände",
		"Bloqueado: recoge <NUMBER> objetos",
		"Vergrendeld: verzamel <NUMBER> pickups",
		"Låst: Få <NUMBER> pickups",
		"Låst: Plocka upp <NUMBER> föremål"
	};
	
	/// <summary>
	/// Lock text for collecting all secrets. For scale, secretsOnLevels sums to 63.
	/// </summary>
	public static string[] locked_get_all_secrets = new string[] {
		"Locked: Get all secrets",
		"Verrouillé\u00A0: découvre tous les secrets",
		"Bloccato: scopri tutti i segreti",
		"Gesperrt: Sammle alle Geheimnisse",
		"Bloqueado: descubre todos los secretos",
		"Vergrendeld: verzamel alle geheimen",
		"Låst: Få alle hemmelige pickups",
		"Låst: Få tag i alla hemligheter"
	};
	
	/// <summary>
	/// Same &lt;NUMBER&gt; pattern as locked_get_NUMBER_pickups: the caller replaces the token with
	/// a count. Example: Replace("&lt;NUMBER&gt;", "20") on index 0 gives "Locked: Get 20 secrets".
	/// </summary>
	public static string[] locked_get_NUMBER_secrets = new string[] {
		"Locked: Get <NUMBER> secrets",
		"Verrouillé\u00A0: découvre <NUMBER> secrets",
		"Bloccato: scopri <NUMBER> segreti",
		"Gesperrt: Sammle <NUMBER> Geheimnisse",
		"Bloqueado: descubre <NUMBER> secretos",
		"Vergrendeld: verzamel <NUMBER> geheimen",
		"Låst: Få <NUMBER> hemmelige pickups",
		"Låst: Få tag i <NUMBER> hemligheter"
	};
	
	/// <summary>
	/// Storage-full message that carries the token %1% for a block count, to be replaced by the
	/// caller. Example: NAND_02[0].Replace("%1%", "3") gives "Create 3 block(s) of free space...".
	/// The entries also tell the player which button returns to the data screen.
	/// </summary>
	public static string[] NAND_02 = new string[] {
		"There is not enough available space in Wii system memory. Create %1% block(s) of free space either by moving data to an SD Card or deleting data in the Wii console's Data Management screen.\n\nPress A Button to return to the Data Management screen on the Wii Menu", 
		"Il n'y a pas assez d'espace libre dans la mémoire de la console Wii. Libérez %1% bloc(s) en transférant des données vers une carte SD ou en les effaçant depuis l'écran de gestion des données.\n\nAppuie sur le bouton A pour retourner à l'écran de gestion des données dans le menu Wii", 
		"Non c'è abbastanza spazio libero nella memoria della console Wii. Blocchi liberi necessari: %1%. Per creare spazio, vai allo schermo Gestione dati e cancella alcuni dati o trasferiscili in una scheda SD.\n\nPremi il pulsante A per tornare alla schermata di gestione dati nel menu Wii", 
		"Nicht genügend freier Platz im Speicher der Wii-Konsole vorhanden. Bitte rufe den Datenverwaltungsbildschirm auf, um Daten auf eine SD Card zu verschieben oder zu löschen (erforderliche Blöcke: %1%).\n\nDrücke den A-Knopf, um zum Datenverwaltungs-Bildschirm im Wii-Menü zurückzukehren.",
		"No hay suficiente espacio libre en la memoria de la consola Wii. Bloques libres necesarios: %1%. Transfiere datos a una tarjeta SD o borra los que no necesites en la pantalla de gestión de datos.\n\nPulsa el Botón A para volver a la pantalla de gestión de datos del menú de Wii", 
		"Er is te weinig vrije ruimte in het interne geheugen van het Wii-systeem. Maak %1% blok(ken) vrij door gegevens te wissen of te verplaatsen naar een SD-kaart via het geheugenbeheer.\n\nDruk op de A-knop om terug te keren naar het scherm Geheugenbeheer in het Wii-menu",
		"DANSK",
		"SVENSK"
	};
	
	/// <summary>
	/// Storage-full message like NAND_02 but without %1%, so it can be shown as it stands when no
	/// block count is given.
	/// </summary>
	public static string[] NAND_03 = new string[] {
		"There is not enough available space in Wii system memory. Either move data to an SD Card or delete data in the Wii console's Data Management screen.\n\nPress A Button to return to the Data Management screen on the Wii Menu", 
		"Il n'y a pas assez d'espace libre dans la mémoire de la console Wii. Transférez des données sur une carte SD ou effacez des données inutiles depuis l'écran de gestion des données.\n\nAppuie sur le bouton A pour retourner à l'écran de gestion des données dans le menu Wii", 
		"Non c'è abbastanza spazio libero nella memoria della console Wii. Per creare spazio, vai allo schermo Gestione dati e cancella alcuni dati o trasferiscili in una scheda SD.\n\nPremi il pulsante A per tornare alla schermata di gestione dati nel menu Wii", 
		"Nicht genügend freier Platz im Speicher der Wii-Konsole vorhanden. Bitte rufe den Datenverwaltungsbildschirm auf, um Daten auf eine SD Card zu verschieben oder zu löschen.\n\nDrücke den A-Knopf, um zum Datenverwaltungs-Bildschirm im Wii-Menü zurückzukehren.",
		"No hay suficiente espacio libre en la memoria de la consola Wii. Transfiere datos a una tarjeta SD o borra los que no necesites en la pantalla de gestión de datos.\n\nPulsa el Botón A para volver a la pantalla de gestión de datos del menú de Wii", 
		"Er is te weinig vrije ruimte in het interne geheugen van het Wii-systeem. Wis gegevens of verplaats ze naar een SD-kaart via het geheugenbeheer.\n\nDruk op de A-knop om terug te keren naar het scherm Geheugenbeheer in het Wii-menu", 
		"DANSK", 
		"SVENSK"
	};
	
	/// <summary>
	/// Pickup count per level, fifteen entries that follow the row order of levelNames. Example:
	/// index 0 is 45, for the level "Welcome home!". The last entry is 0. Summed, the array gives
	/// 765.
	/// </summary>
	public static int[] pickUpsOnLevels = { 
		45, 50, 57, 48, 52, 56, 50, 62, 53, 55, 60, 64, 58, 55, 0 
	};
	
	/// <summary>
	/// Secret count per level, in the same fifteen-level order. Example: index 2 is 6. The last
	/// entry is 0, and the total is 63.
	/// </summary>
	public static int[] secretsOnLevels = {
		4, 4, 6, 6, 4, 4, 4, 5, 5, 4, 4, 6, 3, 4, 0
	};
	
	/// <summary>
	/// One time value per level, in the same fifteen-level order; the unit is not given here.
	/// Example: index 0 is 80 and index 13 is 325. The last entry is 1 rather than 0, unlike the
	/// last pickup and secret counts.
	/// </summary>
	public static int[] fastTimeOnLevels = {
		80, 110, 145, 160, 170, 215, 235, 190, 230, 305, 240, 295, 250, 325, 1
	};
}
